/*
 * Calls the two host-facing APIs in process. The static DllInterfaceFunctions returns a status
 * code and fills buffers the caller passes in; the EFRMatlabFunctions instance returns values and
 * throws on some bad input. Loaded records outlive a test in static state and in the
 * EventRecordSet singleton, so each test loads what it needs first, and one test clears
 * EventRecords through reflection. Listeners and the decimal delimiter are put back in finally
 * blocks for the same reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;
using static Event_File_Reader_7_2.Tests.LogFiles;

namespace Event_File_Reader_7_2.Tests
{
    /// <summary>
    /// Jobs 10 and 11: the public calls that MATLAB makes on DllInterfaceFunctions and
    /// EFRMatlabFunctions.
    /// </summary>
    public class MatlabTests
    {
        private readonly string workDir = NewFolder();

        /// <summary>
        /// Passes exactly six slots, the size GetIndexedRecord checks, and asserts status 0. The
        /// slots hold number, type, time stamp, ms from midnight, time source and details, in that
        /// order.
        /// </summary>
        private static string[] Record(int index)
        {
            var record = new string[6];
            Assert.Equal(0, DllInterfaceFunctions.GetIndexedRecord(index, record));
            return record;
        }

        private static float[] FileEventValues()
        {
            // Twenty slots hold every pair these samples give. The assertions read only the prefix
            // up to and including the 0 after the last pair.
            var values = new float[20];
            DllInterfaceFunctions.GetFileEventValues(ref values);
            return values;
        }

        [Fact]
        public void StaticApiLoadsBothFormatsAndAnswersTheQueries()
        {
            // Six records are written but five are loaded, because the continuation joins its free
            // text.
            Assert.Equal(0, DllInterfaceFunctions.LoadFiles(new[] { WriteOldSample(workDir) }));
            int count = 0;
            Assert.Equal(0, DllInterfaceFunctions.GetNumberOfRecords(ref count));
            Assert.Equal(5, count);
            Assert.Equal(new[] { "1", "Free text", "10:00:01:000", "36001000", "Logger", "Hello world     and more" }, Record(1));
            string header = null;
            Assert.Equal(0, DllInterfaceFunctions.GetHeader(ref header));
            Assert.StartsWith("General information", header);

            var loaded = new List<int>();
            EventHandler<FileLoadedEventArgs> listener = (sender, e) => { lock (loaded) loaded.Add(e.number); };
            // The handler goes on a static event, so it is removed in finally; otherwise it would
            // keep firing in every later test that loads.
            DllInterfaceFunctions.WriteFileLoaded += listener;
            try
            {
                Assert.Equal(0, DllInterfaceFunctions.LoadFiles(WriteNewSample(workDir)));
            }
            finally
            {
                DllInterfaceFunctions.WriteFileLoaded -= listener;
            }
            // Progress is posted to the thread pool, so the last report may land after the load returns.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (loaded) return loaded.Count == 2; }, 5000));
            // Sorted because the two reports can arrive in either order.
            Assert.Equal(new[] { 1, 2 }, loaded.OrderBy(n => n));
            DllInterfaceFunctions.GetNumberOfRecords(ref count);
            // The second file's text at 10:00:01 is placed between file 1's start and its shutdown
            // at 10:00:02.
            Assert.Equal(new[] { "File started", "...Continued", "Free text", "Automatic shutdown" }, Enumerable.Range(0, count).Select(i => Record(i)[1]));
            // Numbers come back as strings, and the "...Continued" piece does not use up a number,
            // so the third row is "2".
            Assert.Equal("2", Record(2)[0]);
            Assert.Equal((int)ErrorStatus.InputFileNotFound, DllInterfaceFunctions.LoadFiles(new[] { Path.Combine(workDir, "NOPE.DF1") }));

            Assert.Equal(1000000, DllInterfaceFunctions.OneMillion());
            Assert.Equal(42, DllInterfaceFunctions.Multiply(6, 7));
            Assert.Equal(new[] { "yes", "no" }, new[] { "Positive", "Negative" }.Select(DllInterfaceFunctions.AreYouPositive));
        }

        [Fact]
        public void CancelStopsANewFileLoadAndKeepsThePreviousRecords()
        {
            DllInterfaceFunctions.LoadFiles(new[] { WriteOldSample(workDir) });
            var files = WriteTenFileSet(workDir);

            // Cancel is called right after the ten-file load starts, and the load then ends with
            // -1.
            Task<int> load = DllInterfaceFunctions.LoadFilesAsync(files);
            DllInterfaceFunctions.Cancel();

            Assert.Equal(-1, load.Result);
            // The old sample's second record, a free text, is still what the query returns.
            Assert.Equal("Free text", Record(1)[1]);
        }

        [Fact]
        public void GetIndexedRecordRejectsAWrongBufferAndAnIndexOutOfRange()
        {
            // As in a new process, before any load.
            typeof(EventRecordSet).GetProperty("EventRecords", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EventRecordSet.GetInstance, null);
            // With EventRecords null, no record can be read.
            Assert.Equal((int)ErrorStatus.ReferenceToUnloadedFile, DllInterfaceFunctions.GetIndexedRecord(0, new string[6]));

            DllInterfaceFunctions.LoadFiles(new[] { WriteOldSample(workDir) });

            // The buffer must have exactly six slots.
            Assert.Equal((int)ErrorStatus.IncorrectBufferSize, DllInterfaceFunctions.GetIndexedRecord(0, new string[5]));
            // Valid indexes run from 0 to count − 1, which is 0 to 4 for the five-record sample,
            // so both −1 and 5 are refused.
            Assert.Equal((int)ErrorStatus.InvalidRecordRequest, DllInterfaceFunctions.GetIndexedRecord(-1, new string[6]));
            Assert.Equal((int)ErrorStatus.InvalidRecordRequest, DllInterfaceFunctions.GetIndexedRecord(5, new string[6]));
        }

        [Fact]
        public void ModifyDecimalDelimiterAcceptsOnlyZeroAndOne()
        {
            try
            {
                // 0 selects Period and 1 selects SystemDefined. Any other value is refused and
                // leaves the setting as it was.
                Assert.Equal(0, DllInterfaceFunctions.ModifyDecimalDelimiter(0));
                Assert.Equal(DecimalDelimiter.Period, EventRecordSet.GetInstance.DecimalDelimiter);
                Assert.Equal((int)ErrorStatus.InvalidDelimiter, DllInterfaceFunctions.ModifyDecimalDelimiter(2));
                Assert.Equal(DecimalDelimiter.Period, EventRecordSet.GetInstance.DecimalDelimiter);
            }
            finally
            {
                // Restored in finally because the delimiter lives on the singleton and would carry
                // over into later tests.
                Assert.Equal(0, DllInterfaceFunctions.ModifyDecimalDelimiter(1));
            }
            Assert.Equal(DecimalDelimiter.SystemDefined, EventRecordSet.GetInstance.DecimalDelimiter);
        }

        [Fact]
        public void FileEventValuesArePairsOfCodeAndValueForEachFormat()
        {
            DllInterfaceFunctions.LoadFiles(new[] { WriteOldSample(workDir) });
            // Each pair is a code followed by its value. Code 1 goes with file index 1, 3 with the
            // 32 us sampling period and 4 with the 0.195 uV resolution shown in the header; the
            // old format gives no pair 2.
            Assert.Equal(new[] { 1f, 1f, 3f, 32f, 4f, 0.195f, 0f }, FileEventValues().Take(7));

            DllInterfaceFunctions.LoadFiles(WriteNewSample(workDir));
            // The new-format "File started" adds pair 2, carrying its 16 channels.
            Assert.Equal(new[] { 1f, 1f, 2f, 16f, 3f, 32f, 4f, 0.195f, 0f }, FileEventValues().Take(9));

            // A setting with no code, here the firmware version, takes no pair.
            byte[] fileStarted = FileStarted(1).Take(8).Concat(new byte[] { 0, 1 }).Concat(BitConverter.GetBytes(1200u)).Concat(FileStarted(1).Skip(8)).ToArray();
            // Take(8) covers the 4-byte start time, the 2-byte file index and the 2-byte channel
            // count, so the extra setting sits just before the sampling period.
            DllInterfaceFunctions.LoadFiles(new[] { WriteNewLog(Path.Combine(workDir, "NEUR0001.DF1"), (Ms(10, 0, 0, 0), LogRecordFormats.NewFileRecord, fileStarted)) });
            Assert.Equal(new[] { 1f, 1f, 2f, 16f, 3f, 32f, 4f, 0.195f, 0f }, FileEventValues().Take(9));
        }

        [Fact]
        public void ErrorTextIsGivenForKnownAndUnknownCodes()
        {
            Assert.StartsWith("Error: The file collection you have requested was invalid.", DllInterfaceFunctions.GetErrorAsString(3));
            // A code outside the known set gets the generic text rather than an exception.
            Assert.Equal("Error: An unknown error has occurred.", DllInterfaceFunctions.GetErrorAsString(99));
        }

        [Fact]
        public void ClassApiLoadsBothFormatsWithProgressAndAnswersTheQueries()
        {
            string oldLog = WriteOldSample(workDir);
            string[] newFileSet = WriteNewSample(workDir);
            WindowTests.OnUiThread(() =>
            {
                var matlab = new EFRMatlabFunctions();
                // Initialize is called before WriteFileLoaded is subscribed and before any load.
                matlab.Initialize();
                var loaded = new List<int>();
                matlab.WriteFileLoaded += (sender, e) => { lock (loaded) loaded.Add(e.number); };

                // Waited on from a thread without the form's synchronization context, as a host
                // with no message loop would.
                Assert.Equal(0, Task.Run(() => matlab.LoadFiles(new[] { oldLog })).Result);
                Assert.Equal(5, matlab.GetNumberOfRecords());
                Assert.Equal(new[] { "2", "Digital in", "10:00:02:000", "36002000", "Transceiver", "Digital in rising edge on pin number 1" }, matlab.GetIndexedRecord(2));
                // Unlike the static API, this class throws for an index out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => matlab.GetIndexedRecord(5));
                Assert.StartsWith("General information", matlab.GetHeader());
                Assert.Equal(new[] { 1f, 1f, 3f, 32f, 4f, 0.195f, 0f }, matlab.GetFileEventValues().Take(7));
                // A delimiter value of 2 throws a plain Exception, the exact type Assert.Throws
                // requires.
                Assert.Throws<Exception>(() => matlab.ModifyDecimalDelimiter(2));
                // A missing file still comes back as a returned status code, not an exception.
                Assert.Equal((int)ErrorStatus.InputFileNotFound, Task.Run(() => matlab.LoadFiles(new[] { Path.Combine(workDir, "NOPE.NLE") })).Result);

                Assert.Equal(0, Task.Run(() => matlab.LoadFiles(newFileSet)).Result);
                // Progress is posted to the thread pool, so the last report may land after the load returns.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (loaded) return loaded.Count == 2; }, 5000));
                Assert.Equal(new[] { 1, 2 }, loaded.OrderBy(n => n));
                Assert.Equal("Error: An unknown error has occurred.", matlab.GetErrorAsString(99));

                var sums = new List<int>();
                matlab.tempSum += (sender, e) => sums.Add(e.number);
                matlab.WriteTest();
                // WriteTest raises tempSum nine times, with values from 1,000,000 up to 9,000,000.
                Assert.Equal(Enumerable.Range(1, 9).Select(i => i * 1000000), sums);
                Assert.Equal(42, matlab.Multiply(6, 7));
                Assert.Equal("yes", matlab.AreYouPositive("Positive"));
                Assert.Equal(1000000, matlab.OneMillion());
                // Dispose runs inside the same callback that created the instance.
                matlab.Dispose();
            });
        }
    }
}
