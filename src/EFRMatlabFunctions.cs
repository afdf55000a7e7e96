/*
 * Gives Matlab a COM-visible, instance-based version of the static interface. Loading follows the
 * same flow into the EventRecordSet singleton, while the getters return new arrays or strings and
 * throw exceptions where the static ones return codes. Initialize must run before LoadFiles,
 * because it stores the singleton in the eventRecordSet field that LoadFiles and GetIndexedRecord
 * read; GetNumberOfRecords also sets that field. Progress reaches callers through WriteFileLoaded,
 * fed by the Progress callback, the singleton's FileLoaded event and a timer handler, which all
 * share FileIndex.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Event_File_Reader_7_2.DllInterfaceFunctions;

namespace Event_File_Reader_7_2
{
    // This is a class designed for use in Matlab.
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class EFRMatlabFunctions : Form
    {
        #region Progress bar testing
        private System.Timers.Timer Timer;
        private DateTime StartTime = DateTime.MinValue;
        /// <summary>
        /// Holds the last one-based file number reported. The progress callback and the FileLoaded
        /// handler write it, and WriteFileIndex reads it.
        /// </summary>
        private int FileIndex = 0;
        public event EventHandler<FileLoadedEventArgs> WriteFileLoaded;
        /// <summary>
        /// Only WriteTest raises this event.
        /// </summary>
        public event EventHandler<FileLoadedEventArgs> tempSum;
        public delegate void InvokeDelegate();

        // simple examples for testing.
        public int OneMillion() { return 1000000; }
        public int Multiply(int a, int b)
        {
            return (a * b);
        }
        public string AreYouPositive(string pos)
        {
            // The match is exact and case-sensitive, and a null argument throws
            // NullReferenceException.
            if (pos.Equals("Positive"))
                return "yes";
            else
                return "no";
        }

        public void WriteTest()
        {
            int sum = 0;
            // Runs synchronously on the caller's thread and raises tempSum nine times, at a =
            // 1,000,000 through 9,000,000, passing a as the number.
            for (int a = 1; a < (int)1e7; a++)
            {
                sum += a;
                if (a % 1000000 == 0)
                {
                    tempSum?.Invoke(this, new FileLoadedEventArgs(a));
                }
            }
        }
        #endregion

        /// <summary>
        /// Stays null until Initialize or GetNumberOfRecords stores the singleton here.
        /// </summary>
        internal EventRecordSet eventRecordSet;

        // for cancellation
        private CancellationTokenSource Source;
        /// <summary>
        /// Both are replaced at the start of each load, so Cancel reaches only the latest one. The
        /// token is passed only to new-format extraction.
        /// </summary>
        private CancellationToken Token;

        public void Initialize()
        {
            eventRecordSet = EventRecordSet.GetInstance;
            // Removing before adding keeps a single subscription when Initialize is called more
            // than once.
            eventRecordSet.FileLoaded -= EventRecordSet_FileLoaded;
            eventRecordSet.FileLoaded += EventRecordSet_FileLoaded;
        }

        // this function cancels the task.
        public void Cancel()
        {
            // Does nothing before the first load. Old-format extraction is not given the token, so
            // only a new-format load can see the signal.
            Source?.Cancel();
        }

        public async Task<int> LoadFiles(string[] fileNames)
        {
            // The previous source is replaced without being disposed. An
            // OperationCanceledException thrown during extraction is not caught here and faults
            // the returned task.
            Source = new CancellationTokenSource();
            Token = Source.Token;

            ErrorCodeClass error = new ErrorCodeClass();

            // The first file's extension chooses the collection, and an empty array throws
            // IndexOutOfRangeException.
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

            // A setup error is returned before any extraction starts.
            if (error.ErrorStatus != ErrorStatus.Ok)
            {
                return (int)error.ErrorStatus;
            }

            // The old format runs on the caller's thread and finishes before the method returns.
            // Unlike DllInterfaceFunctions.LoadFilesAsync, neither branch sorts the events
            // afterward.
            if (fc is OldFileCollection)
            {
                // extract events from log files.
                eventRecordSet.ExtractEvents(fc.EventLogFiles.ToList(), ProgramRunType.Dll, error);
            }
            else if (fc is NewFileCollection)
            {
                // Progress<T> delivers each report through the synchronization context it captured
                // when created, or through the thread pool if there was none, so WriteFileLoaded
                // handlers run there. A value of 0 becomes FileIndex 1; there is no cancel check,
                // so -1 would become 0.
                var progress = new Progress<int>(value =>
                {
                    FileIndex = value + 1;
                    WriteFileLoaded?.Invoke(this, new FileLoadedEventArgs(FileIndex));
                });

                // run method asynchronously, and await the result.
                await Task.Run(() => eventRecordSet.ExtractEvents(((NewFileCollection)fc).FilesToRead, ProgramRunType.Dll, errorCodeClass: error, token: Token, progress: progress));
            }
            // The return value of ExtractEvents is not used here, so the status comes from the
            // error object that was handed to it.
            return (int)error.ErrorStatus;
        }

        /// <summary>
        /// Same flow as LoadFiles, but it also sorts new-format events by time and releases the
        /// source at the end.
        /// </summary>
        private async Task<int> LoadFilesBad(string[] fileNames)
        {
            // Same setup as LoadFiles, with a fresh source created on each call.
            Source = new CancellationTokenSource();
            Token = Source.Token;

            ErrorCodeClass error = new ErrorCodeClass();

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

            if (error.ErrorStatus != ErrorStatus.Ok)
            {
                return (int)error.ErrorStatus;
            }

            if (fc is OldFileCollection)
            {
                // extract events from log files.
                eventRecordSet.ExtractEvents(fc.EventLogFiles.ToList(), ProgramRunType.Dll, error);
            }
            else if (fc is NewFileCollection)
            {
                var progress = new Progress<int>(value =>
                {
                    FileIndex = value + 1;
                    WriteFileLoaded?.Invoke(this, new FileLoadedEventArgs(FileIndex));
                });

                // run method asynchronously, and await the result.
                await Task.Run(() => eventRecordSet.ExtractEvents(((NewFileCollection)fc).FilesToRead, ProgramRunType.Dll, errorCodeClass: error, token: Token, progress: progress));
                // Sorting runs only after the awaited extraction has finished, so new-format
                // events are time-ordered when the returned task completes.
                eventRecordSet.SortEventsByTime(fc);
            }
            // Afterward, Source still refers to the disposed instance. A Cancel call before the
            // next load therefore reaches a disposed source, whose Cancel throws
            // ObjectDisposedException.
            Source?.Dispose();
            return (int)error.ErrorStatus;
        }

        #region write file index
        // this function fires every 'tick' of the timer, calculating the elapsed time since the method started, 
        // and writing the current file index.
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // By default, System.Timers.Timer raises Elapsed on a thread-pool thread, so this
            // re-sends the current FileIndex from that thread.
            WriteFileIndex();
        }

        // this function raise the 'WriteFileLoaded' event.
        private void WriteFileIndex()
        {
            // Sends FileIndex as it stands, which may repeat a number that was already sent.
            WriteFileLoaded?.Invoke(this, new FileLoadedEventArgs(FileIndex));
        }

        public void EventRecordSet_FileLoaded(object sender, FileLoadedEventArgs e)
        {
            // Stores the number from the singleton's event, then re-raises it to this object's
            // listeners.
            FileIndex = e.number;
            WriteFileIndex();
        }
        #endregion

        #region retrieving information from EFR_DLL
        public string[] GetIndexedRecord(int index)
        {
            // Uses the same index rule as the static GetIndexedRecord: entry 0 is the header,
            // valid indices run from 0 to Count-2, and index i reads entry i+1.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("Invalid request. The index of the requested record must be greater than or equal to 0.");
            }
            // If the field or the list is null, the dereference fails here, before the try below.
            // The caller then gets the runtime's NullReferenceException rather than the load-first
            // message.
            if (index >= (eventRecordSet.EventRecords.Count - 1))
            {
                throw new ArgumentOutOfRangeException("Invalid request. The index of the requested record exceeds the size of the event file.");
            }

            EventRecord er;

            try
            {
                er = eventRecordSet.EventRecords[index + 1];
            }
            catch (NullReferenceException)
            {
                throw new NullReferenceException("Invalid request. You must load in a file before requesting a record.");
            }
            // Uses the same slot order as the static buffer: number, type, timestamp, ms from
            // midnight, source, details.
            string[] record = new string[] { er.EventNumber.ToString(), er.EventType, er.TimeStamp, er.TimeMsFromMidnight.ToString(), er.TimeSource, er.Details };
            // Period mode changes comma decimals to points, so "42,25" becomes "42.25";
            // SystemDefined leaves the current culture's text.
            if (eventRecordSet.DecimalDelimiter == DecimalDelimiter.Period)
            {
                record[0] = record[0].Replace(',', '.');
                record[3] = record[3].Replace(',', '.');
            }
            return record;
        }

        /// <summary>
        /// This function is used to retrieve FILE EVENTS (as opposed to run time or sampling period events).
        /// The file events are saved as a name-value pair, represented as: <term1>, <value1>, <term2>, value2>, ...
        /// The <term> is actually a code for a specific file event, so a user is free to rename the
        /// variable as they see fit.
        /// </summary>
        /// <returns></returns>
        public float[] GetFileEventValues()
        {
            // Has room for 50 (flag, value) pairs. Unused slots stay 0, and a 51st matched term
            // would throw IndexOutOfRangeException.
            float[] values = new float[100];

            // Throws if nothing is loaded, and also stores the singleton in the eventRecordSet
            // field.
            int numberOfRecords = GetNumberOfRecords();

            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;

            // The old-format branch matches the static GetFileEventValues: one pair comes from the
            // first NewFile record, then Sampling Period and ADC Resolution come from the header.
            if (Equals(FileType.OldFileEventLogFile, eventRecordSet.FileFormat))
            {
                // first, find the first NewFile event.
                int position = 0;
                // Scans only the first Count-1 entries and stops at the first NewFile record.
                for (int a = 0; a < numberOfRecords; a++)
                {
                    EventRecord rec = eventRecordSet.EventRecords[a];
                    if (rec.EventTypeLogRecord == LogRecordFormats.NewFileRecord)
                    {
                        // for newFiles, the details always have the form: <fileNumber>, <fileName>
                        values[position] = (float)FileEventTimeFlags.NewFileNumber;
                        values[position + 1] = DllInterfaceFunctions.GetValueFromString(rec.Details);

                        position += 2;
                        break;
                    }
                }

                // for old file formats, the header should have the Sampling period and the ADC resolution events.
                foreach (var headerTerm in eventRecordSet.EventRecords[0].Header.Split(';'))
                {
                    string term = headerTerm;
                    // A term longer than one character must contain '='. For example, "ADC
                    // Resolution = 16 bits" gives (ADCResolution, 16).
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

                        values[position + 1] = DllInterfaceFunctions.GetValueFromString(termVal);
                        position += 2;
                    }
                }
            }
            else if (Equals(FileType.NewFileFormat, eventRecordSet.FileFormat))
            {
                // Starts on entry 0 so that er has a value even when the scan below runs zero
                // times.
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
                // Joins the details of the run of NewFile records that begins at the first one.
                // The Count check ends the run at the end of the list.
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
                // Each term has the form "descriptor = value". For example, " Audio gain = 2.5 dB"
                // becomes the descriptor "Audio gain" and the value 2.5.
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

                    // position advances only for recognized descriptors, so the pairs are packed
                    // from index 0 with no gaps.
                    values[position + 1] = DllInterfaceFunctions.GetValueFromString(termVal);
                    position += 2;
                }
            }

            return values;
        }

        public string GetHeader()
        {
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;
            try
            {
                // Returns the header stored on entry 0. A null list becomes a
                // NullReferenceException with a load-first message, while an empty list throws
                // ArgumentOutOfRangeException, which is not caught.
                return eventRecordSet.EventRecords[0].Header;
            }
            catch (NullReferenceException)
            {
                throw new NullReferenceException("Invalid request. You must load in a file before requesting a record.");
            }
        }

        public void ModifyDecimalDelimiter(int decimalDelimiter)
        {
            EventRecordSet eventRecordSet = EventRecordSet.GetInstance;

            // 0 selects Period and 1 selects SystemDefined. Any other value throws and leaves the
            // setting unchanged.
            switch (decimalDelimiter)
            {
                case 0:
                    eventRecordSet.DecimalDelimiter = DecimalDelimiter.Period;
                    break;
                case 1:
                    eventRecordSet.DecimalDelimiter = DecimalDelimiter.SystemDefined;
                    break;
                default:
                    throw new Exception("You have entered an invalid delimiter. The delimiter has not been changed");
            }
        }

        public string GetErrorAsString(int error)
        {
            // A code with no matching case maps to the unknown-error message.
            return ErrorCodeClass.GetErrorMessage((ErrorStatus)error);
        }

        public int GetNumberOfRecords()
        {
            // Re-reads the singleton into the field on every call, so this also sets the field
            // Initialize sets, but it does not subscribe to FileLoaded.
            eventRecordSet = EventRecordSet.GetInstance;
            try
            {
                // Leaves out the header at entry 0, so an empty list gives -1.
                return eventRecordSet.EventRecords.Count - 1;
            }
            catch (NullReferenceException)
            {
                throw new NullReferenceException("Invalid request. You must load in a file before requesting the number of records.");
            }
        }
        #endregion
    }
}
