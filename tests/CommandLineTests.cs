/*
 * Checks the built program end to end. Each test writes small logs into a fresh work folder and
 * runs the exe under mono with the input names, the output CSV name and sometimes "tab". Any
 * prompt answers go in on standard input, and the test then compares the exit code, the console
 * text or the CSV rows. Every test gets its own copy of the exe, so the Settings.ini beside it is
 * absent until WriteSettings creates it. The assembly-wide attribute stops xUnit from running test
 * classes side by side, so these runs never overlap with the loads that MatlabTests makes through
 * the static API.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Event_File_Reader_7_2.Tests.LogFiles;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Event_File_Reader_7_2.Tests
{
    /// <summary>
    /// Job 9 and the time order of job 3: the built exe run under mono with its arguments, as a
    /// user runs it.
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these initializers give every test its own
        /// program copy and work folder, and nothing one test writes is seen by another.
        /// </summary>
        private readonly string programDir = CopyProgram();
        private readonly string workDir = NewFolder();

        /// <summary>
        /// Writes the default Settings.ini into the program copy, which is where the settings test
        /// checks for it. Without it, the run stops at the question about creating settings.
        /// </summary>
        private void WriteSettings() => new EventDisplaySettings().CreateDefaultSettingsFile(Path.Combine(programDir, "Settings.ini"));

        private string[] Export(params string[] args)
        {
            // Runs with empty standard input, so any question the program asks goes unanswered.
            // Before a repeated Export, the tests delete out.CSV or use a new name, so no
            // overwrite question comes up.
            var (code, output) = Run(programDir, workDir, "", args);
            // The program's console output is the failure message, so a non-zero exit shows the
            // program's own error text.
            Assert.True(code == 0, output);
            // The CSV is the last argument ending in upper-case ".CSV", written in the work
            // folder, which is the run's working directory.
            return File.ReadAllLines(Path.Combine(workDir, args.Last(a => a.EndsWith(".CSV"))));
        }

        [Fact]
        public void OldLogIsExportedWithHeaderRowsAndDetails()
        {
            WriteSettings();
            WriteOldSample(workDir);

            // Old-format rows are numbered from 0. The first CSV row is the general-information
            // header and the second holds the column names, so data starts at index 2.
            string[] lines = Export("TEST.NLE", "out.CSV");

            Assert.StartsWith("General information (when this file was initialized): Firmware Version = 1.20; Sampling Period = 32us; ADC Resolution = 0.195uV;", lines[0]);
            Assert.Equal("Event number, Time stamp, Time (ms from midnight), Time source, Event type, details", lines[1]);
            // Six records go in but five rows come out, because the continuation joins the free
            // text. "Hello world" is 11 characters and is padded to (11 + 7) / 8 * 8 = 16, so five
            // spaces sit before "and more".
            Assert.Equal(new[]
            {
                "0,10:00:00:000,36000000,Logger,File started,File index: 001",
                "1,10:00:01:000,36001000,Logger,Free text,Hello world     and more",
                "2,10:00:02:000,36002000,Transceiver,Digital in,Digital in rising edge on pin number 1; Event name: Pin1Event;",
                "3,10:00:03:000,36003000,Logger,Information,Data buffer is nearly full",
                "4,10:00:04:000,36004000,Logger,Automatic shutdown,Logger was automatically shut down."
            }, lines.Skip(2).Select(l => l.TrimEnd()));

            // A field holding the delimiter is quoted.
            WriteOldLog(Path.Combine(workDir, "COMMA.NLE"), (Ms(10, 0, 1, 0), 0, LogRecordFormats.TextRecord, "Hi, all!"));
            // "Hi, all!" is exactly 8 characters, so it gets no padding and the quoted field ends
            // the row.
            Assert.Equal("0,10:00:01:000,36001000,Logger,Free text,\"Hi, all!\"", Export("COMMA.NLE", "comma.CSV")[2]);
        }

        [Fact]
        public void NewFileSetIsExportedWithTabsAndContinuedRows()
        {
            WriteSettings();
            // The text after the last ';' stays in the last piece.
            string text = string.Concat(Enumerable.Range(0, 16).Select(i => $"value{i:00};")) + "end";
            // Sixteen 8-character groups plus "end" make one free text of 131 characters.
            WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"), (Ms(10, 0, 0, 0), LogRecordFormats.TextRecord, Text(text)));
            WriteNewLog(Path.Combine(workDir, "NEUR0002.DF1"), (Ms(10, 0, 1, 0), LogRecordFormats.ShutdownRecord, new byte[0]));

            // The trailing "tab" argument switches the delimiter to a tab, and in that mode the
            // last column header gets a leading space.
            string[] lines = Export("NEUR0001.DF1", "NEUR0002.DF1", "out.CSV", "tab");

            Assert.Equal("Event number\tTime stamp\tTime (ms from midnight)\tTime source\tEvent type\t details", lines[1]);
            // New-format rows are numbered from 1, and the numbering runs on across the two files.
            // The first piece keeps 96 characters, twelve whole groups ending on a ';', and the
            // "1.1" row holds the other 35, "end" included.
            Assert.Equal(new[]
            {
                "1\t10:00:00:000\t36000000\tLogger\tFree text\t" + text.Substring(0, 96),
                "1.1\t10:00:00:000\t36000000\tLogger\t...Continued\t" + text.Substring(96),
                "2\t10:00:01:000\t36001000\tLogger\tAutomatic shutdown\tLogger was automatically shut down."
            }, lines.Skip(2));
        }

        /// <summary>
        /// Each CSV row as "number type time" for the order checks.
        /// </summary>
        private string[] Order(params string[] args) => Export(args).Skip(2).Select(l => l.Split(',')).Select(c => $"{c[0]} {c[4]} {c[1]}").ToArray();

        [Fact]
        public void NewFileSetComesOutInTimeOrderWithContinuedPiecesBehindTheirParent()
        {
            WriteSettings();
            // File 1 holds times 0, 1 and 2 s past 10:00 and file 2 holds 1.5 and 2.5 s, so a
            // merge by time must interleave them.
            WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"),
                (Ms(10, 0, 0, 0), LogRecordFormats.NewFileRecord, FileStarted(1)),
                (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("first")),
                (Ms(10, 0, 2, 0), LogRecordFormats.ShutdownRecord, new byte[0]));
            WriteNewLog(Path.Combine(workDir, "NEUR0002.DF1"),
                (Ms(10, 0, 1, 500), LogRecordFormats.NewFileRecord, FileStarted(2)),
                (Ms(10, 0, 2, 500), LogRecordFormats.TextRecord, Text("second")));

            // File 2's "File started" at 10:00:01:500 lands between file 1's text and its
            // shutdown. Its "...Continued" piece follows right behind it, with the same time and
            // its number plus ".1".
            Assert.Equal(new[]
            {
                "1 File started 10:00:00:000", "1.1 ...Continued 10:00:00:000", "2 Free text 10:00:01:000",
                "3 File started 10:00:01:500", "3.1 ...Continued 10:00:01:500", "4 Automatic shutdown 10:00:02:000",
                "5 Free text 10:00:02:500"
            }, Order("NEUR0001.DF1", "NEUR0002.DF1", "out.CSV"));
        }

        [Fact]
        public void EventLogCorrectionMovesRecordingParametersAndFileGroups()
        {
            WriteSettings();
            // Recording parameters from the event log go after the "Started recording" of the same time.
            WriteNewLog(Path.Combine(workDir, "Events.DF1"), (Ms(10, 0, 0, 0), LogRecordFormats.RecordingParamsRecord, new byte[] { 2, 1, 195, 0, 0, 0, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0, 0, 0xff, 0xff }));
            // Events.DF1 is read as the event log because its name holds "Event". NEUR0001.DF1
            // starts recording with ModeChange(true) at 10:00:00, the same time as the event log's
            // recording parameters.
            WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"),
                (Ms(10, 0, 0, 0), LogRecordFormats.NewFileRecord, FileStarted(1)),
                (Ms(10, 0, 0, 0), LogRecordFormats.ModeChangeRecord, ModeChange(true)),
                (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("A")));

            // The parameters carry the same 10:00:00 stamp as the file start, yet they go after
            // the mode change that starts recording, becoming row 3 ahead of the 10:00:01 text.
            Assert.Equal(new[]
            {
                "1 File started 10:00:00:000", "1.1 ...Continued 10:00:00:000", "2 Mode change 10:00:00:000",
                "3 Recording parameters 10:00:00:000", "4 Free text 10:00:01:000"
            }, Order("Events.DF1", "NEUR0001.DF1", "out.CSV"));

            // A "File started" group goes in front of the first "stopped recording" later than it.
            WriteNewLog(Path.Combine(workDir, "Events.DF1"),
                (Ms(10, 0, 0, 0), LogRecordFormats.ModeChangeRecord, ModeChange(true)),
                (Ms(10, 0, 4, 0), LogRecordFormats.ModeChangeRecord, ModeChange(false)));
            // NEUR0001.DF1 from the first part stays on disk unchanged. This run adds NEUR0002.DF1
            // and an event log that starts recording at 10:00:00 and stops it at 10:00:04.
            WriteNewLog(Path.Combine(workDir, "NEUR0002.DF1"),
                (Ms(10, 0, 2, 0), LogRecordFormats.NewFileRecord, FileStarted(2)),
                (Ms(10, 0, 3, 0), LogRecordFormats.TextRecord, Text("B")));
            // Removed so that the next Export creates the CSV fresh instead of meeting an existing
            // one.
            File.Delete(Path.Combine(workDir, "out.CSV"));

            // The event log's mode change at 10:00:00 comes ahead of file 1's group. File 2's
            // group at 10:00:02 stays before the stop at 10:00:04.
            Assert.Equal(new[]
            {
                "1 Mode change 10:00:00:000", "2 File started 10:00:00:000", "2.1 ...Continued 10:00:00:000", "3 Mode change 10:00:00:000",
                "4 Free text 10:00:01:000", "5 File started 10:00:02:000", "5.1 ...Continued 10:00:02:000", "6 Free text 10:00:03:000",
                "7 Mode change 10:00:04:000"
            }, Order("Events.DF1", "NEUR0001.DF1", "NEUR0002.DF1", "out.CSV"));

            // Recording parameters with no later "File started" stay where they are.
            WriteNewLog(Path.Combine(workDir, "Events.DF1"), (Ms(10, 0, 5, 0), LogRecordFormats.RecordingParamsRecord, new byte[] { 2, 1, 195, 0, 0, 0, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0, 0, 0xff, 0xff }));
            File.Delete(Path.Combine(workDir, "out.CSV"));

            // The parameters are stamped 10:00:05, later than the only "File started", so they
            // keep their place at the end by time.
            Assert.Equal(new[]
            {
                "1 File started 10:00:00:000", "1.1 ...Continued 10:00:00:000", "2 Mode change 10:00:00:000", "3 Free text 10:00:01:000",
                "4 Recording parameters 10:00:05:000"
            }, Order("Events.DF1", "NEUR0001.DF1", "out.CSV"));

            // An event log on its own.
            File.Delete(Path.Combine(workDir, "out.CSV"));
            // With no data files, the event log's single record is numbered 1, like any new-format
            // row.
            Assert.Equal(new[] { "1 Recording parameters 10:00:05:000" }, Order("Events.DF1", "out.CSV"));
        }

        [Fact]
        public void OldLogRecordsDecodeChannelsNextDayTimesDigitalOutTimesAndBothModeChanges()
        {
            WriteSettings();
            WriteOldLog(Path.Combine(workDir, "TEST.NLE"),
                (Ms(10, 0, 0, 500), 0x0507, LogRecordFormats.ParamChangeRecord, "\u0005"),
                (Ms(10, 0, 7, 0), 0x0100, LogRecordFormats.PulseORecord, null),
                (Ms(10, 0, 8, 0), 0x0202, LogRecordFormats.ModeChangeRecord, "\u0003\u0000"),
                (Ms(34, 0, 9, 0), 0, LogRecordFormats.TextRecord, "next day"));

            // Ms(34, 0, 9, 0) is 122409000 ms, more than a day. The row shows 122409000 − 86400000
            // = 36009000, that is 10:00:09:000. The digital-out row takes Transceiver as its time
            // source.
            Assert.Equal(new[]
            {
                "0,10:00:00:500,36000500,Logger,Parameter change,Channel 5 = Disabled",
                "1,10:00:07:000,36007000,Transceiver,Digital out,Digital out rising edge.",
                "2,10:00:08:000,36008000,Logger,Mode change,Entered baseline mode and started recording",
                "3,10:00:09:000,36009000,Logger,Free text,next day"
            }, Export("TEST.NLE", "out.CSV").Skip(2));
        }

        [Fact]
        public void NewLogRecordsDecodeATextEndingInYTheStartupHeadstageAndTheFirmwareVersion()
        {
            WriteSettings();
            // "GOOD DAY" ends in 'Y', the letter that makes up the 'YYYY' marker opening every
            // new-format record. The next record, "after", must still be read in full.
            WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"),
                (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("GOOD DAY")),
                (Ms(10, 0, 2, 0), LogRecordFormats.TextRecord, Text("after")),
                (Ms(10, 0, 5, 0), LogRecordFormats.StartupRecord, new uint[] { 433, 2, 12345680, 0, 13, 7, 3, 9 }.SelectMany(BitConverter.GetBytes).ToArray()),
                (Ms(10, 0, 6, 0), LogRecordFormats.RecordingParamsRecord, new byte[] { 0, 1 }.Concat(BitConverter.GetBytes(2000u)).Concat(new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0, 0, 0xff, 0xff }).ToArray()));

            // The startup record's eight 32-bit values become a "Startup" row and a "3.1"
            // continuation, both with time source None. Of the recording parameters, only the
            // firmware version is printed, followed by "; ".
            Assert.Equal(new[]
            {
                "1,10:00:01:000,36001000,Logger,Free text,GOOD DAY",
                "2,10:00:02:000,36002000,Logger,Free text,after",
                "3,10:00:05:000,36005000,None,Startup,Communication Frequency = 433 Hz; Communication Range = Standard Range; Logger Type = SpikeLog64;",
                "3.1,10:00:05:000,36005000,None,...Continued, SW version = 7; Module ID = 3; Last file written = 9",
                "4,10:00:06:000,36006000,Logger,Recording parameters,Firmware Version = 2.00; "
            }, Export("NEUR0001.DF1", "out.CSV").Skip(2));
        }

        [Fact]
        public void ContinuationsJoinTheirParentInPlaceAndAreDroppedWithoutOne()
        {
            WriteSettings();
            WriteOldLog(Path.Combine(workDir, "TEST.NLE"),
                (Ms(10, 0, 0, 0), 0, LogRecordFormats.ContinuationRecord, "orphan"),
                (Ms(10, 0, 1, 0), 0, LogRecordFormats.TextRecord, "Hello"));

            // The orphan continuation is dropped, so "Hello" is the only row and still takes
            // number 0.
            Assert.Equal(new[] { "0,10:00:01:000,36001000,Logger,Free text,Hello" }, Export("TEST.NLE", "out.CSV").Skip(2).Select(l => l.TrimEnd()));

            // Fourteen 8-character groups make 112 characters.
            string text = string.Concat(Enumerable.Range(0, 14).Select(i => $"value{i:00};"));
            WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"),
                (Ms(10, 0, 0, 0), LogRecordFormats.ContinuationRecord, Text("orphan")),
                (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("first;")),
                (Ms(10, 0, 2, 0), LogRecordFormats.ShutdownRecord, new byte[0]),
                (Ms(10, 0, 3, 0), LogRecordFormats.ContinuationRecord, Text(text)));

            // The late continuation joins "first;" rather than the shutdown before it, and the
            // shutdown stays row 2. The joined text is 6 + 112 = 118 characters. The first piece
            // keeps 94, ending on the eleventh group's ';', and "1.1" holds the last 24.
            Assert.Equal(new[]
            {
                "1,10:00:01:000,36001000,Logger,Free text,first;" + text.Substring(0, 88),
                "1.1,10:00:01:000,36001000,Logger,...Continued," + text.Substring(88),
                "2,10:00:02:000,36002000,Logger,Automatic shutdown,Logger was automatically shut down."
            }, Export("NEUR0001.DF1", "new.CSV").Skip(2));
        }

        [Fact]
        public void BadInputNameGivesExitCode3AndAMissingLogExitCode2WithTheErrorText()
        {
            // No Settings.ini is written in this test. An unanswered settings question ends with
            // exit code 0, so these non-zero codes show that the name and file checks come before
            // it.
            var (code, output) = Run(programDir, workDir, "", "NEUR0001.txt", "out.CSV");

            Assert.Equal((int)ErrorStatus.InvalidFileCollection, code);
            Assert.Contains("Error: The file you wish to view does not have a valid extension (.NLE or .DF1)", output);

            (code, output) = Run(programDir, workDir, "", "NOPE.NLE", "out.CSV");

            Assert.Equal((int)ErrorStatus.InputFileNotFound, code);
            Assert.Contains("Error: Failed to parse file.", output);

            // A file set must share its prefix and have eight-character names.
            foreach (var names in new[] { new[] { "ABCD0001.DF1", "NEUR0002.DF1" }, new[] { "NEU1.DF1", "NEU2.DF1" } })
            {
                // The first pair differs in its four-letter prefix, and the second uses names
                // shorter than eight characters. Both files exist, so the rejection comes from the
                // names alone.
                WriteNewLog(Path.Combine(workDir, names[0]), (Ms(10, 0, 1, 0), LogRecordFormats.TextRecord, Text("one")));
                WriteNewLog(Path.Combine(workDir, names[1]), (Ms(10, 0, 2, 0), LogRecordFormats.TextRecord, Text("two")));
                Assert.Equal((int)ErrorStatus.InvalidFileCollection, Run(programDir, workDir, "", names[0], names[1], "out.CSV").code);
            }
        }

        [Fact]
        public void IsolatedWarningsBecomeInformationWithTheirTimesKeptAndALoneErrorStaysAnError()
        {
            WriteSettings();
            // The two warnings are 2000 ms apart and in falling time order.
            WriteOldLog(Path.Combine(workDir, "TEST.NLE"),
                (Ms(10, 0, 5, 0), 0, LogRecordFormats.WarningRecord, null),
                (Ms(10, 0, 3, 0), 0, LogRecordFormats.WarningRecord, null));

            // Each warning stands alone and becomes "Information". Old-format rows keep the file's
            // order, so 10:00:05 stays row 0 ahead of 10:00:03.
            Assert.Equal(new[]
            {
                "0,10:00:05:000,36005000,Logger,Information,Data buffer is nearly full",
                "1,10:00:03:000,36003000,Logger,Information,Data buffer is nearly full"
            }, Export("TEST.NLE", "out.CSV").Skip(2));

            WriteOldLog(Path.Combine(workDir, "ERROR.NLE"), (Ms(10, 0, 5, 0), 1, LogRecordFormats.ErrorRecord, null));

            // Parameter value 1 on the error record appears as the block type. A lone error stays
            // an error, unlike a lone warning.
            Assert.Equal(new[] { "0,10:00:05:000,36005000,Logger,Error,Dropped block (type 1)" }, Export("ERROR.NLE", "error.CSV").Skip(2));
        }

        [Fact]
        public void MissingSettingsAreCreatedOnlyWhenTheUserAnswersYes()
        {
            // With no WriteSettings, the program copy starts without Settings.ini, so the run asks
            // whether to create it.
            WriteOldSample(workDir);

            // Answering n still ends with exit code 0, but neither the settings file nor the CSV
            // is written.
            var (code, output) = Run(programDir, workDir, "n\n", "TEST.NLE", "out.CSV");
            Assert.Equal(0, code);
            Assert.Contains("No settings file created. CSV file not created.", output);
            Assert.False(File.Exists(Path.Combine(programDir, "Settings.ini")));
            Assert.False(File.Exists(Path.Combine(workDir, "out.CSV")));

            // Standard input that ends without an answer counts as n.
            (code, output) = Run(programDir, workDir, "", "TEST.NLE", "out.CSV");
            Assert.Equal(0, code);
            Assert.Contains("No settings file created. CSV file not created.", output);

            (code, output) = Run(programDir, workDir, "maybe\ny\n", "TEST.NLE", "out.CSV");
            // "maybe" counts neither as yes nor as no, so the y that follows is read and both
            // files get written.
            Assert.Equal(0, code);
            Assert.Contains("File written successfully.", output);
            Assert.Contains("WarningTimeDifferenceMs=50", File.ReadAllText(Path.Combine(programDir, "Settings.ini")));
            // The sample's six records give five rows, with the continuation joined to its text,
            // plus two header rows: seven in all.
            Assert.Equal(7, File.ReadAllLines(Path.Combine(workDir, "out.CSV")).Length);
        }

        [Fact]
        public void ExistingOutputIsReplacedOnlyAfterYes()
        {
            WriteSettings();
            WriteOldSample(workDir);
            File.WriteAllText(Path.Combine(workDir, "out.CSV"), "keep");

            var (code, output) = Run(programDir, workDir, "n\n", "TEST.NLE", "out.CSV");
            Assert.Equal(0, code);
            Assert.Contains("File not written.", output);
            // After n, the existing file keeps its exact content.
            Assert.Equal("keep", File.ReadAllText(Path.Combine(workDir, "out.CSV")));

            (code, output) = Run(programDir, workDir, "y\n", "TEST.NLE", "out.CSV");
            Assert.Equal(0, code);
            // After y, the old content is replaced by the full seven-row export.
            Assert.Equal(7, File.ReadAllLines(Path.Combine(workDir, "out.CSV")).Length);
        }
    }
}
