using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// A plain INI file of [section] lines and key=value lines, read and written in managed code.
    /// Calls without a section use the section named after the executable. Section and key names
    /// match without regard to case.
    /// </summary>
    class IniFile
    {
        private readonly string path;
        private readonly string defaultSection = Assembly.GetExecutingAssembly().GetName().Name;

        internal IniFile(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// Returns "" for a missing file, section or key.
        /// </summary>
        internal string Read(string key, string section = null)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            string[] lines = File.ReadAllLines(path);
            int index = FindKey(lines, key, section ?? defaultSection, out _);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Creates the file, the section or the key as needed, or replaces the key's value.
        /// </summary>
        internal void Write(string key, string value, string section = null)
        {
            section = section ?? defaultSection;
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int index = FindKey(lines, key, section, out int sectionEnd);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                if (sectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// Returns the line index of the key within the section, or -1. sectionEnd is the index just
        /// after the section's last non-empty line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(IList<string> lines, string key, string section, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = line.Substring(1, line.Length - 2).Trim().Equals(section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    sectionEnd = i + 1;
                    int equals = line.IndexOf('=');
                    if (equals > 0 && line.Substring(0, equals).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
