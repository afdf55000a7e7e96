/*
 * Converts between log record types and the text shown for them. DecodeEventType reads a record's
 * type character as a LogRecordFormats value and returns its label, and GetEventFromString turns a
 * label back into the enum value. The two switches must use the same strings for a label to
 * round-trip. Labels are matched exactly and case-sensitively, and anything unrecognised falls
 * back to an unknown-event result.
 */
using System;

namespace Event_File_Reader_7_2
{
    static class EventParser
    {
        internal static string DecodeEventType(char type)
        {

            // The character's code is cast directly to the enum, so only characters equal to a
            // member's underlying value reach a named case.
            switch ((LogRecordFormats)type)
            {
                case LogRecordFormats.ErrorRecord:
                    return "Error";

                case LogRecordFormats.AliveRecord:
                    return "System running";

                case LogRecordFormats.StimulusRecord:
                    return "Stimulus";

                case LogRecordFormats.CommentRecord:
                    return "PC-generated comment";

                case LogRecordFormats.ContinuationRecord:
                    return "Continuation string";

                case LogRecordFormats.FastResetRecord:
                    return "Fast reset";

                case LogRecordFormats.NewFileRecord:
                    return "File started";

                case LogRecordFormats.LedRecord:
                    return "Red-LED event";

                case LogRecordFormats.IrLedRecord:
                    return "Green/IR-LED event";

                case LogRecordFormats.TextRecord:
                    return "Free text";

                // PulseIRecord and DinStatusRecord share the label "Digital in", so decoding
                // cannot tell them apart by text.
                case LogRecordFormats.PulseIRecord:
                    return "Digital in";

                case LogRecordFormats.PulseORecord:
                    return "Digital out";

                case LogRecordFormats.IrigRecord:
                    return "IRIG-J2 sequence";

                case LogRecordFormats.ModeChangeRecord:
                    return "Mode change";

                case LogRecordFormats.SyncRecord:
                    return "Clocks synchronized";

                case LogRecordFormats.RecordingParamsRecord:
                    return "Recording parameters";

                case LogRecordFormats.ParamChangeRecord:
                    return "Parameter change";

                case LogRecordFormats.DinStatusRecord:
                    return "Digital in";

                case LogRecordFormats.ShutdownRecord:
                    return "Automatic shutdown";

                case LogRecordFormats.GpsOnePpsRecord:
                    return "GPS Timing Pulse";

                case LogRecordFormats.GpsTimeRecord:
                    return "GPS Time String";

                case LogRecordFormats.StartupRecord:
                    return "Startup";

                case LogRecordFormats.BeepRecord:
                    return "Tone generated";

                case LogRecordFormats.WarningRecord:
                    return "Warning";

                // UnknownEventRecord and any unlisted character both land here, and "Unknown event
                // type" maps back to UnknownEventRecord through the fallback below.
                default:
                    return "Unknown event type";

            }
        }

        internal static LogRecordFormats GetEventFromString(string eventString)
        {
            // Each label must match DecodeEventType exactly; a different case or extra spaces fall
            // through to UnknownEventRecord.
            switch (eventString)
            {
                case "Error":
                    return LogRecordFormats.ErrorRecord;

                case "System running":
                    return LogRecordFormats.AliveRecord;

                case "Stimulus":
                    return LogRecordFormats.StimulusRecord;

                case "PC-generated comment":
                    return LogRecordFormats.CommentRecord;

                case "Continuation string":
                    return LogRecordFormats.ContinuationRecord;

                case "Fast reset":
                    return LogRecordFormats.FastResetRecord;

                case "File started":
                    return LogRecordFormats.NewFileRecord;

                case "Red-LED event":
                    return LogRecordFormats.LedRecord;

                case "Green/IR-LED event":
                    return LogRecordFormats.IrLedRecord;

                case "Free text":
                    return LogRecordFormats.TextRecord;

                // "Digital in" always maps to PulseIRecord, so a DinStatusRecord label comes back
                // as PulseIRecord.
                case "Digital in":
                    return LogRecordFormats.PulseIRecord;

                case "Digital out":
                    return LogRecordFormats.PulseORecord;

                case "IRIG-J2 sequence":
                    return LogRecordFormats.IrigRecord;

                case "Mode change":
                    return LogRecordFormats.ModeChangeRecord;

                case "Clocks synchronized":
                    return LogRecordFormats.SyncRecord;

                case "Recording parameters":
                    return LogRecordFormats.RecordingParamsRecord;

                case "Parameter change":
                    return LogRecordFormats.ParamChangeRecord;

                case "Automatic shutdown":
                    return LogRecordFormats.ShutdownRecord;

                case "GPS Timing Pulse":
                    return LogRecordFormats.GpsOnePpsRecord;

                case "GPS Time String":
                    return LogRecordFormats.GpsTimeRecord;

                case "Startup":
                    return LogRecordFormats.StartupRecord;

                case "Tone generated":
                    return LogRecordFormats.BeepRecord;

                case "Warning":
                    return LogRecordFormats.WarningRecord;
            }
            // Reached by any string with no case above, including null and the empty string.
            return LogRecordFormats.UnknownEventRecord;
        }

    }
}
