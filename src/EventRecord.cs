/*
 * Holds one event as the six values of a CSV row, plus its record kind, which CSVWriter checks to
 * decide whether and how the row is written.
 */
namespace Event_File_Reader_7_2
{
    [System.Serializable]
    internal class EventRecord
    {
        internal string Header { get; set; }

        internal decimal EventNumber { get; set; }
        internal string TimeStamp { get; set; }
        internal double TimeMsFromMidnight { get; set; }
        internal string TimeSource { get; set; }
        internal string EventType { get; set; }
        internal string Details { get; set; }

        internal LogRecordFormats EventTypeLogRecord { get; set; }

        /// <summary>
        /// Sets the six row values only; Header and EventTypeLogRecord keep whatever they held
        /// before.
        /// </summary>
        internal void UpdateEventRecord(decimal eventNumber, string timeStamp, double timeMsFromMidnight, string timeSource, string eventType, string details)
        {
            EventNumber = eventNumber;
            TimeStamp = timeStamp;
            TimeMsFromMidnight = timeMsFromMidnight;
            TimeSource = timeSource;
            EventType = eventType;
            Details = details;
        }
    }
}
