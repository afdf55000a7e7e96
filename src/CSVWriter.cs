using System.IO;
using System.Windows.Forms;
using System;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// This class is in charge of inputting the data into the CSV file.
    /// </summary>
    internal static class CSVWriter
    {

        /// <summary>
        /// This function takes the full path and writes out the file.
        /// </summary>
        /// <param name="fullFilePath"></param>
        /// <param name="eventRecords"></param>
        internal static void WriteToCSVFile(string fullFilePath, System.Collections.Generic.List<EventRecord> eventRecords,
            EventDisplaySettings eventDisplaySettings, ProgramRunType programRunType,
            ErrorCodeClass errorCodeClass, Delimiter delimiter = Delimiter.Comma)
        {
            string directoryName = Path.GetDirectoryName(fullFilePath);
            StreamWriter streamWriter = null;
            try
            {
                // StreamWriter creates or truncates the file here, so an existing file is replaced
                // before any row is written.
                streamWriter = new StreamWriter(fullFilePath);
                // The record at index 0 only supplies the header line, and rows start at index 1.
                // An empty list throws ArgumentOutOfRangeException, which neither catch handles,
                // though finally still disposes the writer.
                streamWriter.WriteLine(eventRecords[0].Header); //Write header in.
                streamWriter.WriteLine(AssembleColumnHeaderToWrite(delimiter));
                for (int i = 1; i < eventRecords.Count; i++)
                {
                    EventRecord eventRecord = eventRecords[i];

                    // For Information records this lookup is overridden by the InformationRecord
                    // setting below.
                    bool isValidEvent = eventDisplaySettings.RetrieveStatusFromRecordType(eventRecord.EventTypeLogRecord);

                    //For information record we need to do some extra checking.
                    if (eventRecord.EventType.Equals("Information"))
                    {
                        //   Only if the information box is checked should it be included.
                        if (eventDisplaySettings.InformationRecord)
                        {
                            isValidEvent = true;
                        }
                        else
                        {
                            isValidEvent = false;
                        }
                    }

                    //Special clause for dealing with Din and pulse Events
                    if (eventRecord.EventTypeLogRecord == LogRecordFormats.DinStatusRecord || eventRecord.EventTypeLogRecord == LogRecordFormats.PulseIRecord)
                    {
                        // Din and pulse records are written only when FilterDinEvent returns non-empty text,
                        // and that text replaces Details. isValidEvent is passed in rather than
                        // deciding on its own.
                        string filteredDetails = eventDisplaySettings.FilterDinEvent(eventRecord, isValidEvent);

                        if (!filteredDetails.Equals(""))//Meaning it is valid and should be written within current context.
                        {
                            string eventToWrite = AssembleRowToWrite(delimiter, eventRecord, filteredDetails);
                            streamWriter.WriteLine(eventToWrite);
                            // Flushing per row keeps rows already written in the file if a later
                            // write fails.
                            streamWriter.Flush();
                        }

                    }
                    else if (isValidEvent)
                    {
                        string eventToWrite = AssembleRowToWrite(delimiter, eventRecord, eventRecord.Details);
                        streamWriter.WriteLine(eventToWrite);
                        streamWriter.Flush();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A file that does not exist yet has no attributes to report.
                FileAttributes fileAttributes = File.Exists(fullFilePath) ? new FileInfo(fullFilePath).Attributes : FileAttributes.Normal;
                if (programRunType == ProgramRunType.CommandLine)
                {
                    Console.WriteLine("UnAuthorizedAccessException: Unable to access file.");
                    if ((fileAttributes & FileAttributes.ReadOnly) > 0)
                        Console.WriteLine("The file is read-only.");

                }
                else
                {

                    if ((fileAttributes & FileAttributes.ReadOnly) > 0)
                        MessageBox.Show("UnAuthorizedAccessException: Unable to access file. The file is read-only", "UnauthorizedAccessAcception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("UnAuthorizedAccessException: Unable to access file.", "UnauthorizedAccessAcception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }//Meaning it is a read only file
                errorCodeClass.ErrorStatus = ErrorStatus.FailedToWriteToCSV;
            }
            catch (IOException)
            {
                string message = String.Format("The process cannot access the file {0} because it is being used by another process.", fullFilePath);
                if (programRunType == ProgramRunType.CommandLine)
                {
                    Console.WriteLine(message);
                }
                else
                {

                    MessageBox.Show(message, "Unable to access write to file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Both catches leave FailedToWriteToCSV, which the caller checks.
                errorCodeClass.ErrorStatus = ErrorStatus.FailedToWriteToCSV;
            }
            finally
            {
                // Closes the file on every path, including exceptions not caught above.
                streamWriter?.Dispose();
            }
        }

        /// <summary>
        /// Column order must match AssembleRowToWrite. The comma header has a space after each
        /// comma that the data rows do not.
        /// </summary>
        private static string AssembleColumnHeaderToWrite(Delimiter delimiter)
        {
            string stringToWrite;
            switch (delimiter)
            {
                case Delimiter.Tab:
                    stringToWrite = "Event number\tTime stamp\tTime (ms from midnight)\tTime source\tEvent type\t details";
                    break;
                case Delimiter.Comma:
                default:
                    stringToWrite = "Event number, Time stamp, Time (ms from midnight), Time source, Event type, details";

                    break;
            }
            return stringToWrite;
        }
        /// <summary>
        /// Numbers use the current culture, so 1234.5 ms may appear as 1234,5; a field that holds
        /// the delimiter is quoted by QuoteField, so it stays one column.
        /// </summary>
        private static string AssembleRowToWrite(Delimiter delimiter, EventRecord eventRecord, string details)
        {
            string stringToWrite;
            switch (delimiter)
            {
                case Delimiter.Tab:
                    stringToWrite = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
                                    QuoteField(eventRecord.EventNumber, '\t'),
                                    QuoteField(eventRecord.TimeStamp, '\t'),
                                    QuoteField(eventRecord.TimeMsFromMidnight, '\t'),
                                    QuoteField(eventRecord.TimeSource, '\t'),
                                    QuoteField(eventRecord.EventType, '\t'),
                                    QuoteField(details, '\t'));
                    break;
                case Delimiter.Comma:
                default:
                    stringToWrite = string.Format("{0},{1},{2},{3},{4},{5}",
                                    QuoteField(eventRecord.EventNumber, ','),
                                    QuoteField(eventRecord.TimeStamp, ','),
                                    QuoteField(eventRecord.TimeMsFromMidnight, ','),
                                    QuoteField(eventRecord.TimeSource, ','),
                                    QuoteField(eventRecord.EventType, ','),
                                    QuoteField(details, ','));
                    break;
            }
            return stringToWrite;
        }

        /// <summary>
        /// A field that holds the delimiter, a quote or a line break is put in quotes, with its own
        /// quotes doubled, so the row keeps its columns; any other field is written as it is.
        /// </summary>
        private static string QuoteField(object field, char delimiter)
        {
            string text = Convert.ToString(field);
            if (text.IndexOfAny(new char[] { delimiter, '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

    }
}
