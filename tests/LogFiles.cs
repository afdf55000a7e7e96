using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Event_File_Reader_7_2.Tests
{
    /// <summary>
    /// Writes small logs in the two formats, laid out as the parsers read them, and runs the built
    /// program as a user does.
    /// </summary>
    static class LogFiles
    {
        internal static double Ms(int h, int m, int s, int ms) => ((h * 60 + m) * 60 + s) * 1000 + ms;

        /// <summary>
        /// A new, empty folder whose path holds no "Event", since a new-format file set treats
        /// any path containing it as an event log.
        /// </summary>
        internal static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "efr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Old format: 6-byte header lines up to the 0xf5ffffff line, then each record's 8-byte
        /// line (time in sixteenths of a ms, parameters, type, 0x1d) and its payload lines padded
        /// with spaces, then the closing run of zero lines.
        /// </summary>
        internal static string WriteOldLog(string path, params (double ms, int parameters, LogRecordFormats type, string payload)[] records)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                foreach (var (type1, type2, value) in new (byte, byte, uint)[] { (0, 0, 12345678), (0, 1, 1200), (2, 0, 2000000), (2, 1, 195), (255, 255, 0xf5ffffff) })
                {
                    w.Write(type1); w.Write(type2); w.Write(value);
                }
                foreach (var r in records)
                {
                    w.Write((uint)(r.ms * 16)); w.Write((ushort)r.parameters); w.Write((byte)r.type); w.Write((byte)0x1d);
                    string payload = r.payload ?? "";
                    w.Write(Encoding.ASCII.GetBytes(payload.PadRight((payload.Length + 7) / 8 * 8)));
                }
                w.Write(new byte[8 * 600]);
            }
            return path;
        }

        /// <summary>
        /// TEST.NLE in dir: a file start, a free text with its continuation, a digital-in edge, an
        /// isolated warning and a shutdown.
        /// </summary>
        internal static string WriteOldSample(string dir) => WriteOldLog(Path.Combine(dir, "TEST.NLE"),
            (Ms(10, 0, 0, 0), 1, LogRecordFormats.NewFileRecord, null),
            (Ms(10, 0, 1, 0), 0, LogRecordFormats.TextRecord, "Hello world"),
            (Ms(10, 0, 1, 0), 0, LogRecordFormats.ContinuationRecord, "and more"),
            (Ms(10, 0, 2, 0), 0x0100, LogRecordFormats.PulseIRecord, null),
            (Ms(10, 0, 3, 0), 0, LogRecordFormats.WarningRecord, null),
            (Ms(10, 0, 4, 0), 0, LogRecordFormats.ShutdownRecord, null));

        /// <summary>
        /// NEUR0001.DF1 and NEUR0002.DF1 in dir, whose times interleave; the first file's "File
        /// started" is split into a continued piece.
        /// </summary>
        internal static string[] WriteNewSample(string dir) => new[]
        {
            WriteNewLog(Path.Combine(dir, "NEUR0001.DF1"),
                (Ms(10, 0, 0, 0), LogRecordFormats.NewFileRecord, FileStarted(1)),
                (Ms(10, 0, 2, 0), LogRecordFormats.ShutdownRecord, new byte[0])),
            WriteNewLog(Path.Combine(dir, "NEUR0002.DF1"), (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("second file")))
        };

        /// <summary>
        /// NEUR0001.DF1 to NEUR0010.DF1 in dir, one free text each: enough files for a cancel to
        /// land between two of them.
        /// </summary>
        internal static string[] WriteTenFileSet(string dir) =>
            Enumerable.Range(1, 10).Select(i => WriteNewLog(Path.Combine(dir, $"NEUR{i:0000}.DF1"), (Ms(10, 0, i, 0), LogRecordFormats.TextRecord, Text("file " + i)))).ToArray();

        /// <summary>
        /// New format: the 108-byte block header whose partition table points at the events, then
        /// records that start with 'YYYY', their size, type and time in 1/600000 ms.
        /// </summary>
        internal static string WriteNewLog(string path, params (double ms, LogRecordFormats type, byte[] details)[] events)
        {
            var data = new List<byte>();
            foreach (var e in events)
            {
                data.AddRange(Encoding.ASCII.GetBytes("YYYY"));
                data.AddRange(BitConverter.GetBytes((ushort)(16 + e.details.Length)));
                data.Add((byte)e.type);
                data.Add(0);
                data.AddRange(BitConverter.GetBytes((ulong)(e.ms * 600000)));
                data.AddRange(e.details);
            }
            data.AddRange(new byte[32]);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(1311862289879044335L); w.Write(1u); w.Write(1u << 24); w.Write(0u); w.Write(0u);
                w.Write(1u); w.Write(108u); w.Write((uint)data.Count);
                w.Write(new byte[72]);
                w.Write(data.ToArray());
            }
            return path;
        }

        /// <summary>
        /// A "File started" record: start time, file index, 16 channels, sampling period and ADC
        /// resolution, then the list terminators.
        /// </summary>
        internal static byte[] FileStarted(int fileIndex) =>
            BitConverter.GetBytes(0u).Concat(BitConverter.GetBytes((ushort)fileIndex)).Concat(BitConverter.GetBytes((ushort)16))
            .Concat(new byte[] { 2, 0 }).Concat(BitConverter.GetBytes(2000000u)).Concat(new byte[] { 2, 1 }).Concat(BitConverter.GetBytes(195u))
            .Concat(new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0, 0, 0xff, 0xff }).ToArray();

        /// <summary>
        /// Mode change bytes: file and realtime mode before, then after. Bit 1 of the realtime
        /// mode is the recording flag.
        /// </summary>
        internal static byte[] ModeChange(bool recordingAfter) => new byte[] { 3, (byte)(recordingAfter ? 0 : 2), 3, (byte)(recordingAfter ? 2 : 0) };

        internal static byte[] Text(string text) => Encoding.ASCII.GetBytes(text);

        /// <summary>
        /// Copies the built program into a new folder, so that each run has its own Settings.ini
        /// beside the exe.
        /// </summary>
        internal static string CopyProgram()
        {
            string dir = NewFolder();
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => Path.GetFileName(f).StartsWith("Event_File_Reader_7_2.exe") || Path.GetFileName(f).StartsWith("System.")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            return dir;
        }

        /// <summary>
        /// Runs the exe under mono in workDir with the answers on its standard input, and returns
        /// its exit code and output.
        /// </summary>
        internal static (int code, string output) Run(string programDir, string workDir, string input, params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(programDir, "Event_File_Reader_7_2.exe") + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }
    }
}
