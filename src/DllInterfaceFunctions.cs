/*
 * Offers static entry points for Matlab that return ErrorStatus codes as ints instead of throwing,
 * all working on the shared EventRecordSet singleton. LoadFiles or LoadFilesAsync chooses a file
 * collection from the first file's extension, extracts events into the singleton and, for the new
 * format, sorts them by time. The getters then read records, the header and file-event values back
 * out. Loading shares one static CancellationTokenSource, so Cancel reaches only the most recent
 * load. Entry 0 of the singleton's list holds the header, so caller indices are shifted by one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Event_File_Reader_7_2
{
    #region DLL Interface methods to call from Matlab
    // these are all the DLL interface functions that we would like to be able to call from Matlab code.
    public static class DllInterfaceFunctions
    {
        #region testing functions
        // simple examples for testing.
        public static int OneMillion() { return 1000000; }
        public static int Multiply(int a, int b) 
        {
            return (a * b);
        }
        public static string AreYouPositive(string pos) 
        {
            // The match is exact and case-sensitive, so "positive" gives "no", and a null argument
            // throws NullReferenceException.
            if (pos.Equals("Positive"))
                return "yes";
            else
                return "no";
        }
        #endregion

        #region file loading functions
        /// <summary>
        /// GetIndexedRecord requires the caller's buffer to have exactly this length, one slot per
        /// field it fills.
        /// </summary>
        private const int numberOfFields = 6;
        /// <summary>
        /// Every load shares these: LoadFilesAsync replaces them and Cancel signals Source, so only
        /// the latest load can be canceled.
        /// </summary>
        private static CancellationTokenSource Source;
        private static CancellationToken Token;
        public static bool IsCanceled;

        // When progress is reported for LoadFiles function.
        public static event EventHandler<FileLoadedEventArgs> WriteFileLoaded;

        // This function loads events from a list of input files.
        public static int LoadFiles(string[] fileNames, int? cancelAfter = null)
        {
            // Stays -1 unless the task ran to completion, so a faulted or canceled load reports
            // -1.
            int status = -1;

            var task = LoadFilesAsync(fileNames, cancelAfter);

            // An async method's task stays WaitingForActivation until it finishes, so this loop
            // blocks the caller and polls every 500 ms until the load ends. A load that returned
            // early is already complete and skips the loop.
            while (task.Status == TaskStatus.WaitingForActivation)
            {
                // sleep half a second, then check whether the task is compelted.
                Thread.Sleep(500);
            }

            // check that the task ran to completion. Return status of run.
            if (task.Status == TaskStatus.RanToCompletion)
                status = task.Result;

            return status;
        }

        /// <summary>
        /// This function can be used to LoadFiles asynchronously
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="cancelAfter"></param>
        /// <returns></returns>
        public static async Task<int> LoadFilesAsync(string[] fileNames, int? cancelAfter = null)
        {
            // The previous source is disposed and replaced so that a cancel or timeout from an
            // earlier load cannot reach this one.
            Source?.Dispose();
            Source = new CancellationTokenSource();
            Token = Source.Token;

            // cancelAfter is in seconds, so 5 becomes 5000 ms. Null, 0 or a negative value means
            // there is no timeout.
            if (cancelAfter != null && cancelAfter > 0)
            {
                Source.CancelAfter(cancelAfter.Value * 1000);
            }

            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;
            // Removing the handler before adding it keeps exactly one subscription on the
            // singleton, however many loads run. Removing a handler that was never added does
            // nothing.
            eventRecordSet.FileLoaded -= EventRecordSet_FileLoaded;
            eventRecordSet.FileLoaded += EventRecordSet_FileLoaded;

            ErrorCodeClass error = new ErrorCodeClass();

            // Only the first file's extension chooses the collection type, and an empty array
            // throws IndexOutOfRangeException here.
            FileType ft = FileCollection.GetFileTypeByExtension(Path.GetExtension(fileNames[0]));

            FileCollection fc;

            // a variable containing the class used to set up or verify the file set.
            if (ft == FileType.OldFileEventLogFile)
            {
                fc = new OldFileCollection();
            }
            else if (ft == FileType.NewFileFormat)
            {
                fc = new NewFileCollection();
            }
            else
                return (int)ErrorStatus.InvalidFileCollection;

            // we don't need to check for input file errors because we're dealing
            // with a single file that passes the GetFileTypeByExtension test.
            // the only error we need to check for is - Unauthorized access
            // FileSystemPermission, FileIOPermission, FileDialogPermission.
            error.ErrorStatus = (ErrorStatus)fc.SetUpFileCollection(fileNames, ProgramRunType.Dll);

            // A setup failure returns its code before any extraction starts.
            if (error.ErrorStatus != ErrorStatus.Ok)
            {
                return (int)error.ErrorStatus;
            }

            // The old format is extracted on the calling thread with no await. Its outcome is read
            // from the same error object at the check that follows.
            if (fc is OldFileCollection)
            {
                // extract events from log files.
                eventRecordSet.ExtractEvents(fc.EventLogFiles.ToList(), ProgramRunType.Dll, error, Token);

            }
            if (error.ErrorStatus != ErrorStatus.Ok)
                return (int)error.ErrorStatus;

            if (fc is NewFileCollection)
            {
                // Each report carries a zero-based file index that is shown one-based: 0 prints
                // "File 1 loaded" and raises WriteFileLoaded with 1. A negative value is treated
                // as a cancel notice and raises nothing.
                var progress = new Progress<int>((int value) =>
                {
                    if (value >= 0)
                    {
                        Console.WriteLine("File " + (value + 1) + " loaded");
                        WriteFileLoaded?.Invoke(null, new FileLoadedEventArgs(value + 1));
                    }
                    else
                        Console.WriteLine("Canceled");
                });

                // run method asynchronously, and await the result.
                try
                {
                    // Extraction runs on the thread pool, and the error object it returns replaces
                    // the local one. A cancellation thrown inside surfaces at the await and
                    // becomes -1.
                    var t = Task.Run(() => eventRecordSet.ExtractEvents(((NewFileCollection)fc).FilesToRead, ProgramRunType.Dll, errorCodeClass: error, token: Token, progress: progress));
                    await t;
                    error = t.Result;
                }
                catch (OperationCanceledException)
                {
                    return -1;
                }

                // Only new-format events are sorted, and only after extraction has finished.
                eventRecordSet.SortEventsByTime(fc);
            }
            return (int)error.ErrorStatus;
        }

        private static void Btn_Cancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        // this method cancels the task.
        public static void Cancel()
        {
            // Does nothing before the first load. Otherwise it signals the token that was handed
            // to ExtractEvents.
            Source?.Cancel();
        }

        /// <summary>
        /// LoadFilesAsync subscribes this to the singleton's FileLoaded event; it only prints the
        /// file number.
        /// </summary>
        private static void EventRecordSet_FileLoaded(object sender, FileLoadedEventArgs e)
        {
            WriteFileIndex(sender, e);
        }

        // this function writes the index of the loaded file to the console.
        private static void WriteFileIndex(object sender, FileLoadedEventArgs e)
        {
            Console.WriteLine("File " + e.number + " loaded");
        }
        #endregion

        #region retrieving information from EFR_DLL
        /// <summary>
        /// Fills the caller's six-slot buffer in place and returns a status code. On any error it
        /// returns before writing, so the buffer is left unchanged.
        /// </summary>
        public static int GetIndexedRecord(int index, string[] record)
        {
            if (record.Length != numberOfFields)
            {
                return (int)ErrorStatus.IncorrectBufferSize;
            }
            if (index < 0)
            {
                return (int)ErrorStatus.InvalidRecordRequest;
            }
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;
            if (eventRecordSet.EventRecords == null)
            {
                return (int)ErrorStatus.ReferenceToUnloadedFile;
            }

            // Entry 0 holds the header, so caller index i reads entry i+1 and the valid range is 0
            // to Count-2. With 11 entries, indices 0-9 work and 10 is rejected.
            if (index >= (eventRecordSet.EventRecords.Count - 1))
            {
                return (int)ErrorStatus.InvalidRecordRequest;
            }

            EventRecord er;

            try
            {
                er = eventRecordSet.EventRecords[index + 1];
            }
            catch (NullReferenceException)
            {
                return (int)ErrorStatus.ReferenceToUnloadedFile;
            }

            // The slots are, in order: event number, type, timestamp, ms from midnight, source and
            // details.
            record[1] = er.EventType;
            record[2] = er.TimeStamp;
            // ToString uses the current culture. Period mode swaps commas for points, so "123,5"
            // becomes "123.5", while SystemDefined keeps the culture's own form.
            if (eventRecordSet.DecimalDelimiter == DecimalDelimiter.Period)
            {
                record[0] = er.EventNumber.ToString().Replace(',', '.');
                record[3] = er.TimeMsFromMidnight.ToString().Replace(',', '.');
            }
            else
            {
                record[0] = er.EventNumber.ToString();
                record[3] = er.TimeMsFromMidnight.ToString();
            }
            record[4] = er.TimeSource;
            record[5] = er.Details;

            return (int)ErrorStatus.Ok;
        }

        /// <summary>
        /// This function is used to retrieve FILE EVENTS (as opposed to run time or sampling period events).
        /// The file events are saved as a name-value pair, represented as: <term1>, <value1>, <term2>, value2>, ...
        /// The <term> is actually a code for a specific file event, so a user is free to rename the
        /// variable as they see fit.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static int GetFileEventValues(ref float[] values)
        {
            // Writes (flag, value) pairs into the caller's array from position 0 with no bounds
            // check, so the array must be large enough. Slots after the last pair keep their old
            // contents. The return value is the record count, not the number of pairs.
            int numberOfRecords = 0;
            int errStatus = GetNumberOfRecords(ref numberOfRecords);

            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;

            // In the old format, the first NewFile record supplies one pair and the header terms
            // of entry 0 add the rest. The scan covers only the first Count-1 entries.
            if (Equals(FileType.OldFileEventLogFile, eventRecordSet.FileFormat))
            {
                // first, find the first NewFile event.
                int position = 0;
                for (int a = 0; a < numberOfRecords; a++)
                {
                    EventRecord rec = eventRecordSet.EventRecords[a];
                    if (rec.EventTypeLogRecord == LogRecordFormats.NewFileRecord)
                    {
                        // for newFiles, the details always have the form: <fileNumber>, <fileName>
                        values[position] = (float)FileEventTimeFlags.NewFileNumber;
                        values[position + 1] = GetValueFromString(rec.Details);

                        position += 2;
                        break;
                    }
                }

                // for old file formats, the header should have the Sampling period and the ADC resolution events.
                foreach (var headerTerm in eventRecordSet.EventRecords[0].Header.Split(';'))
                {
                    string term = headerTerm;
                    // Terms of one character or less are skipped. Any longer term must contain
                    // '=', or indexing [1] throws. For example, "Sampling Period = 0.5 ms" gives
                    // the descriptor "Sampling Period" and the value 0.5.
                    if (term.Length > 1)
                    {
                        if (term[0].Equals(' '))
                            term = term.TrimStart();
                        string descriptor = term.Split('=')[0].TrimEnd();
                        string termVal = term.Split('=')[1].TrimStart();
                        if (descriptor.Equals("Sampling Period", StringComparison.InvariantCultureIgnoreCase))
                        {
                            values[position] = (float)FileEventTimeFlags.SamplingPeriod;
                        }
                        else if (descriptor.Equals("ADC Resolution", StringComparison.InvariantCultureIgnoreCase))
                        {
                            values[position] = (float)FileEventTimeFlags.ADCResolution;
                        }
                        else
                            continue;

                        values[position + 1] = GetValueFromString(termVal);
                        position += 2;
                    }
                }
            }
            else if (Equals(FileType.NewFileFormat, eventRecordSet.FileFormat))
            {
                // If at least one record is scanned and none is a NewFile record, er ends on a
                // non-NewFile record. The joining loop then adds nothing, and no pairs are
                // written.
                EventRecord er = eventRecordSet.EventRecords[0];
                int index = 0;

                // first, find the first NewFile event.
                for (int a = 0; a < numberOfRecords; a++)
                {
                    er = eventRecordSet.EventRecords[a];
                    if (er.EventTypeLogRecord == LogRecordFormats.NewFileRecord)
                    {
                        index = a;
                        break;
                    }
                }

                // add the rest of the information to the stream.
                string header = "";
                // Joins the details of consecutive NewFile records, starting at the first one. It
                // stops at the first record of another kind, and the index check stops it before
                // reading past Count.
                while (er.EventTypeLogRecord == LogRecordFormats.NewFileRecord)
                {
                    header += er.Details;

                    if (++index >= eventRecordSet.EventRecords.Count)
                        break;

                    er = eventRecordSet.EventRecords[index];
                }

                // each descriptor-value pair should end in ';'
                string[] terms = header.Split(';');
                int position = 0;
                // "File index = 2; Number of channels = 16;" splits into two terms and an empty
                // tail. These produce (NewFileNumber, 2) and (NewFileNumberOfChannels, 16).
                for (int a = 0; a < terms.Length; a++)
                {
                    string term = terms[a];
                    if (term.Length < 1) // skip an empty term.
                        continue;

                    // trim any beginning whitespace, and get the descriptor and value from the term.
                    if (term[0].Equals(' '))
                        term = term.TrimStart();

                    string descriptor = term.Split('=')[0].TrimEnd();
                    string termVal = term.Split('=')[1].TrimStart();
                    // These two are compared case-sensitively, unlike the rest. An unlisted
                    // descriptor is skipped, as in the old format.
                    if (descriptor.Equals("Date") || descriptor.Equals("Logger type"))
                        continue;
                    else if (descriptor.Equals("File index", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileNumber;
                    }
                    else if (descriptor.Equals("Number of channels", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileNumberOfChannels;
                    }
                    else if (descriptor.Equals("Sampling Period", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.SamplingPeriod;
                    }
                    else if (descriptor.Equals("ADC Resolution", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.ADCResolution;
                    }
                    else if (descriptor.Equals("High pass filter", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileHighPassFilter;
                    }
                    else if (descriptor.Equals("Low pass filter", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileLowPassFilter;
                    }
                    else if (descriptor.Equals("Neural data signed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileNeuralDataSigned;
                    }
                    else if (descriptor.Equals("Number of neural bits", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileNumberOfNeuralBits;
                    }
                    else if (descriptor.Equals("Audio Sampling rate", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileAudioSamplingRate;
                    }
                    else if (descriptor.Equals("Audio gain", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileAudioGain;
                    }
                    else if (descriptor.Equals("Audio data signed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileAudioDataSigned;
                    }
                    else if (descriptor.Equals("Number of audio bits", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.NewFileNumberOfAudioBits;
                    }
                    else if (descriptor.Equals("Accelerometer Range", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.AccelSaturation;
                    }
                    else if (descriptor.Equals("Gyroscope Range", StringComparison.InvariantCultureIgnoreCase))
                    {
                        values[position] = (float)FileEventTimeFlags.GyroSaturation;
                    }
                    else
                        continue;

                    // Only the first number in the value text is kept. position advances only
                    // after a recognized descriptor, so skipped terms leave no gaps.
                    values[position + 1] = GetValueFromString(termVal);
                    position += 2;
                }
            }
                
            return numberOfRecords;
        }

        /// <summary>
        /// The pattern takes an optional sign, digits and an optional fractional part, and the
        /// match is parsed with the invariant culture. So "16 kHz" gives 16, ".5" gives 0.5, "1,5"
        /// gives 1, and text with no digits gives 0. A null string throws ArgumentNullException
        /// from Regex.Match.
        /// </summary>
        internal static float GetValueFromString(string val)
        {
            // gets the first number within a string and returns it.
            float value = 0;
            Regex regex = new Regex(@"([-+]?[0-9]*\.?[0-9]+)");
            Match match = regex.Match(val);
            if (match.Success)
            {
                value = Convert.ToSingle(match.Groups[1].Value, CultureInfo.InvariantCulture);
            }

            return value;
        }

        public static int GetHeader(ref string header)
        {
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;
            // Cleared first so that the caller sees null when no file is loaded.
            header = null;
            try
            {
                // A null list is reported as ReferenceToUnloadedFile, while an empty list throws
                // ArgumentOutOfRangeException, which is not caught here.
                header = eventRecordSet.EventRecords[0].Header;
                return (int)ErrorStatus.Ok;
            }
            catch (NullReferenceException)
            {
                return (int)ErrorStatus.ReferenceToUnloadedFile;
            }
        }

        public static int ModifyDecimalDelimiter(int decimalDelimiter)
        {
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;

            // 0 selects Period and 1 selects SystemDefined. Any other value leaves the setting as
            // it was and returns InvalidDelimiter. The setting changes how GetIndexedRecord
            // formats numbers.
            switch (decimalDelimiter)
            {
                case 0:
                    eventRecordSet.DecimalDelimiter = DecimalDelimiter.Period;
                    return (int)ErrorStatus.Ok;
                case 1:
                    eventRecordSet.DecimalDelimiter = DecimalDelimiter.SystemDefined;
                    return (int)ErrorStatus.Ok;
                default:
                    return (int)ErrorStatus.InvalidDelimiter;
            }
        }

        public static string GetErrorAsString(int error)
        {
            // The int is cast straight to ErrorStatus, so a code with no case in GetErrorMessage
            // gets the unknown-error message.
            return ErrorCodeClass.GetErrorMessage((ErrorStatus)error);
        }

        public static int GetNumberOfRecords(ref int numRecords)
        {
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;
            try
            {
                // Subtracting one leaves out the header at entry 0, so an empty list yields -1.
                // When nothing is loaded, numRecords keeps its incoming value.
                numRecords = eventRecordSet.EventRecords.Count - 1;
                return (int)ErrorStatus.Ok;
            }
            catch (NullReferenceException)
            {
                return (int)ErrorStatus.ReferenceToUnloadedFile;
            }
        }
        #endregion
    }
    #endregion
}
