/*
 * Builds a new list with one fresh EventRecord for each input record, keeping the input order and
 * copying values through UpdateEventRecord.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Event_File_Reader_7_2
{
    static class DeepCopyEventRecords
    {
        public static List<EventRecord> CopyEventRecords(List<EventRecord> eventRecords)
        {
            List<EventRecord> copiedRecords = new List<EventRecord>(eventRecords.Count);

            for (int a = 0; a < eventRecords.Count; a++)
            {
                EventRecord original = eventRecords[a];
                EventRecord copy = new EventRecord();
                // Only these six values and EventTypeLogRecord are carried over; this method
                // copies nothing else on EventRecord, such as Header.
                copy.UpdateEventRecord(original.EventNumber, original.TimeStamp, original.TimeMsFromMidnight, original.TimeSource, original.EventType, original.Details);
                copy.EventTypeLogRecord = original.EventTypeLogRecord;
                copiedRecords.Add(copy);
            }

            return copiedRecords;
        }
    }
}
