using System;
using System.Collections.Generic;

namespace Event_File_Reader_7_2
{
    static class Extension
    {
        /// <summary>
        /// Array.Copy throws ArgumentException when index + length runs past the end of data.
        /// </summary>
        internal static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }
        /// <summary>
        /// Searches for the instances of the byte[] 'y' within the byte[] 'x'
        /// </summary>
        public static List<int> FindSubarray(this byte[] x, byte[] y)
        {
            // Every start position is tried, the last one included, so matches that follow each
            // other or begin inside a failed partial match are all found.
            int len = y.Length;
            List<int> firstMatchByteIndex = new List<int>(x.Length);
            // An empty y makes j == len at once and reports each index.
            for (int i = 0; i <= x.Length - len; i++)
            {
                int j = 0;
                while (j < len)
                {

                    if (x[i + j] != y[j])
                    {
                        break;
                    }
                    j++;
                }
                if (j == len)
                {
                    firstMatchByteIndex.Add(i);
                }
            }
            return firstMatchByteIndex;
        }
        /// <summary>https://stackoverflow.com/questions/2641326/finding-all-positions-of-substring-in-a-larger-string-in-c-sharp
        /// (Found all instances of 'value' in the string 'str') 
        /// </summary>
        internal static List<int> AllIndexesOf(this string str, string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("the string to find may not be empty", "value");
            List<int> indexes = new List<int>();
            // Stepping by value.Length means overlapping matches are not reported: "aa" in "aaa"
            // gives only 0.
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index);
                if (index == -1)
                    return indexes;
                indexes.Add(index);
            }
        }
        internal static object GetPropertyValue(object src, string propName)
        {
            // Public properties only; a missing name gives null and GetValue throws.
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }
    }
}
