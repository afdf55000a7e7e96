/*
 * Holds the per-record-type display switches, the names and rise/fall filters of the digital input
 * pins, and the warning time threshold, and reads and writes them through IniFile.
 * ReadSettingsFromFile allocates the pin arrays, so it must run before SetPinStatus, SetPinName,
 * WriteSettingsToIniFile or FilterDinEvent touch them. CreateDefaultSettingsFile writes the same
 * layout the reader accepts. Each switch is reached by reflection through the property whose name
 * equals a LogRecordFormats member, so ini keys, enum names and property names must stay
 * identical. FilterDinEvent trims digital-input details to enabled pin edges, and SetWarningsInfo
 * relabels isolated warnings using CompareWarningTimestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// The boolean properties below are found by name through GetProperty with NonPublic and
    /// Instance binding, so each must stay internal and spelled exactly like its LogRecordFormats
    /// member, or the reflection lookups return null.
    /// </summary>
    class EventDisplaySettings
    {
        #region Properties

        internal bool ErrorRecord { get; private set; }
        internal bool AliveRecord { get; private set; }
        internal bool StimulusRecord { get; private set; }
        internal bool CommentRecord { get; private set; }
        internal bool GpsOnePpsRecord { get; private set; }
        internal bool GpsTimeRecord { get; private set; }
        internal bool FastResetRecord { get; private set; }
        internal bool NewFileRecord { get; private set; }
        internal bool IrLedRecord { get; private set; }
        internal bool LedRecord { get; private set; }
        internal bool TextRecord { get; private set; }
        /// <summary>
        /// Setting PulseIRecord also sets DinStatusRecord, which is never read from or written to
        /// the file, so DinStatusRecord always follows the PulseIRecord switch, including when
        /// reflection sets it.
        /// </summary>
        internal bool PulseIRecord
        {
            get
            {
                return pulseIRecord;
            }
            set
            {
                pulseIRecord = value;
                DinStatusRecord = value;
            }
        }
        internal bool PulseORecord { get; private set; }
        internal bool IrigRecord { get; private set; }
        internal bool ModeChangeRecord { get; private set; }
        internal bool SyncRecord { get; private set; }
        internal bool RecordingParamsRecord { get; private set; }
        internal bool ParamChangeRecord { get; private set; }
        internal bool DinStatusRecord { get; private set; }
        internal bool ShutdownRecord { get; private set; }
        internal bool StartupRecord { get; private set; }
        internal bool BeepRecord { get; private set; }
        internal bool WarningRecord { get; private set; }
        /// <summary>
        /// Not a LogRecordFormats member, so it is read and written by its own key rather than in
        /// the enum loops; its setter is open to other classes.
        /// </summary>
        internal bool InformationRecord { get; set; }        
        /// <summary>
        /// Fixed at true with no setter, so SetPropertyFromEnum must skip it and
        /// RetrieveStatusFromRecordType uses it for values with no enum name.
        /// </summary>
        internal bool UnknownEventRecord
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Both arrays stay null until ReadSettingsFromFile creates them with maxNumberOfPins
        /// entries, indexed from zero.
        /// </summary>
        internal string[] PinNames { get; private set; }
        internal RiseFallStatus[] RiseFallPinStatus { get; private set; }
        /// <summary>
        /// Largest gap in milliseconds, inclusive, at which two warnings still count as neighbours
        /// in CompareWarningTimestamps.
        /// </summary>
        private int WarningTimeDifferenceMs { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Backing field for PulseIRecord, needed because its setter also updates DinStatusRecord.
        /// </summary>
        bool pulseIRecord;
        /// <summary>
        /// Sets the pin array lengths, the number of pin sections in the file and the upper clamp
        /// on pin indexes in FilterDinEvent.
        /// </summary>
        internal const int maxNumberOfPins = 4;
        internal const string InfoString = "Information";//so that in the EventDataGridView this item can be externally referenced
        private const int defaultWarningTimeDiffMs = 50; //empirically set so that there is a trigger separation of at least this time between triggers to report a Warning
        private const string adminString = "Admin";//used for quickly accessing the parameters that are to be set externally by a user
        #endregion

        /// <summary>
        /// Returns false on the first value it cannot decode and true only when every switch, each
        /// pin's rise/fall mode and the warning threshold were parsed; properties set before a
        /// failure keep their new values.
        /// </summary>
        internal bool ReadSettingsFromFile(string fullFilename)
        {
            PinNames = new string[maxNumberOfPins];
            RiseFallPinStatus = new RiseFallStatus[maxNumberOfPins];
            IniFile iniFile = new IniFile(fullFilename);
            LogRecordFormats[] recordFormatValues = (LogRecordFormats[])Enum.GetValues(typeof(LogRecordFormats));
            for (int i = 0; i < recordFormatValues.Length; i++)
            {
                // The same three members are left out here as in GetListOfSettingsForIniFile, so
                // the keys read match the keys written; changing one filter without the other
                // breaks the round trip.
                if (recordFormatValues[i] != LogRecordFormats.ContinuationRecord && recordFormatValues[i] != LogRecordFormats.DinStatusRecord && recordFormatValues[i] != LogRecordFormats.UnknownEventRecord)//do not include the continuation record or the DinStatusRecord
                {
                    string val = iniFile.Read(recordFormatValues[i].ToString());
                    bool setting = false;
                    // The match is exact and case-sensitive: "True" and "False" are what
                    // bool.ToString writes, while "true" or an empty value makes the whole read
                    // fail.
                    if (val.Equals("True"))
                    {
                        setting = true;
                    }
                    else if (val.Equals("False"))
                    {
                        setting = false;
                    }
                    else
                    {
                        return false;//invalid parameter
                    }
                    SetPropertyFromEnum(recordFormatValues[i], setting);
                }
            }
            //InformationRecord
            string infoVal = iniFile.Read(nameof(InformationRecord));
            if (infoVal.Equals("True"))
            {
                InformationRecord = true;
            }
            else if (infoVal.Equals("False"))
            {
                InformationRecord = false;
            }
            else
            {
                return false;
            }
            //pin names
            for (int i = 0; i < maxNumberOfPins; i++)
            {
                // Pin n is stored in its own section named "pin1" to "pin4", and the name is taken
                // as read without any check.
                PinNames[i] = iniFile.Read("EventName", $"pin{i + 1}");
                // Enum.TryParse matches the member name case-sensitively; any failure here aborts
                // the read.
                if (!Enum.TryParse(iniFile.Read("RiseFall", $"pin{i + 1}"), out RiseFallStatus result))
                {
                    return false;
                }
                RiseFallPinStatus[i] = result;
            }

            //warning parameters
            if (!int.TryParse(iniFile.Read(nameof(WarningTimeDifferenceMs), adminString), out int warningTimeDifferenceMs))
            {
                return false;
            }
            WarningTimeDifferenceMs = warningTimeDifferenceMs;

            return true;//if the function has successfully decoded all the inputs
        }

        /// <summary>
        /// Writes every switch as "True", InformationRecord as "True", each pin as Both with the
        /// name "Pin1Event" to "Pin4Event", and the default threshold, giving a file that
        /// ReadSettingsFromFile accepts.
        /// </summary>
        internal void CreateDefaultSettingsFile(string fullFileName)
        {
            IniFile iniFile = new IniFile(fullFileName);
            LogRecordFormats[] recordFormatValues = GetListOfSettingsForIniFile();
            for (int i = 0; i < recordFormatValues.Length; i++)
            {
                iniFile.Write(recordFormatValues[i].ToString(), true.ToString());
            }
          
            iniFile.Write("InformationRecord", true.ToString());
            for (int i = 0; i < maxNumberOfPins; i++)
            {
                iniFile.Write("RiseFall", RiseFallStatus.Both.ToString(), $"pin{i + 1}");
                iniFile.Write("EventName", $"Pin{i + 1}Event", $"pin{i + 1}");
            }            
            iniFile.Write(nameof(WarningTimeDifferenceMs), defaultWarningTimeDiffMs.ToString(), adminString);
        }
        /// <summary>
        /// Lists the enum members stored as keys, in declaration order, without ContinuationRecord,
        /// DinStatusRecord and UnknownEventRecord.
        /// </summary>
        LogRecordFormats[] GetListOfSettingsForIniFile()
        {
            LogRecordFormats[] originalRecordFormats = (LogRecordFormats[])Enum.GetValues(typeof(LogRecordFormats));
            List<LogRecordFormats> selectedRecords = new List<LogRecordFormats>(originalRecordFormats.Length);
            for (int i = 0; i < originalRecordFormats.Length; i++)
            {
                //do not include the continuation record or the DinStatusRecord
                if (originalRecordFormats[i] != LogRecordFormats.ContinuationRecord && originalRecordFormats[i] != LogRecordFormats.DinStatusRecord && originalRecordFormats[i] != LogRecordFormats.UnknownEventRecord)
                {
                    selectedRecords.Add(originalRecordFormats[i]);
                }
            }
            return selectedRecords.ToArray();
        }

        /// <summary>
        /// Mirrors ReadSettingsFromFile with the current values; it needs the pin arrays, so the
        /// settings must have been read first.
        /// </summary>
        internal void WriteSettingsToIniFile(string fullFileName)
        {
            IniFile iniFile = new IniFile(fullFileName);
            LogRecordFormats[] recordFormatValues = GetListOfSettingsForIniFile();
            for (int i = 0; i < recordFormatValues.Length; i++)
            {
                bool setting = RetrieveStatusFromRecordType(recordFormatValues[i]);

                iniFile.Write(recordFormatValues[i].ToString(), setting.ToString());

            }
            iniFile.Write(nameof(InformationRecord), InformationRecord.ToString());
            for (int i = 0; i < maxNumberOfPins; i++)
            {
                // Writes the member name, such as "Both", which is the form Enum.TryParse expects
                // on reading.
                string riseFall = Enum.GetName(typeof(RiseFallStatus), RiseFallPinStatus[i]);
                iniFile.Write("RiseFall", riseFall, $"pin{i + 1}");
                iniFile.Write("EventName", $"{PinNames[i]}", $"pin{i + 1}");
            }
            iniFile.Write(nameof(WarningTimeDifferenceMs), WarningTimeDifferenceMs.ToString(), adminString);
        }

        /// <summary>
        /// Sets the switch whose property has the member's name; the PulseIRecord setter then also
        /// sets DinStatusRecord.
        /// </summary>
        internal void SetPropertyFromEnum(LogRecordFormats value, bool setting)
        {
            string name = Enum.GetName(typeof(LogRecordFormats), value);
            // UnknownEventRecord has no setter, so reflection would throw when setting it;
            // returning first avoids that.
            if (value == LogRecordFormats.UnknownEventRecord)
            {
                return;
            }
            GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, setting, null);
        }

        /// <summary>
        /// pinNumber is a zero-based array index, not the one-based number shown in pin section
        /// names.
        /// </summary>
        internal void SetPinStatus(int pinNumber, RiseFallStatus riseFallStatus)
        {
            RiseFallPinStatus[pinNumber] = riseFallStatus;
        }

        internal void SetPinName(int pinNumber, string eventName)
        {
            PinNames[pinNumber] = eventName;
        }

        /// <summary>
        /// Reads the switch by reflection on the member's name and returns it unchanged.
        /// </summary>
        internal bool RetrieveStatusFromRecordType(LogRecordFormats RecordType)
        {
            string settingName = Enum.GetName(typeof(LogRecordFormats), RecordType);
            // Enum.GetName gives null for a value with no named member, which is then treated as
            // an unknown event and shown.
            if (settingName == null)
            {
                return UnknownEventRecord;
            }
            return (bool)GetType().GetProperty(settingName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this, null);
        }

        /// <summary>
        /// Returns the accepted parts of a digital-input record's details, each followed by ';', or
        /// an empty string for other record types or when nothing passes the pin filters.
        /// </summary>
        internal string FilterDinEvent(EventRecord thisRecord, bool display)
        {
            string[] eventEntries = thisRecord.Details.Split(new char[] { ';' });
            List<string> acceptedDetailRecords = new List<string>(eventEntries.Length);
            string appendToEventDetails = "";
            if (thisRecord.EventTypeLogRecord == LogRecordFormats.DinStatusRecord)
            {
                for (int i = 0; i < eventEntries.Length; i++)
                {
                    // When display is false the port and event status parts are dropped, but pin
                    // edge entries are still filtered.
                    if (display)
                    {
                        if (eventEntries[i].Contains("Digital input port status") || eventEntries[i].Contains("Digital input event status"))
                        {
                            acceptedDetailRecords.Add(eventEntries[i]);
                        }
                    }

                    // The pin number comes from every digit in the entry joined together, so "pin
                    // 2" gives 2, while an entry also holding other digits yields a larger number.
                    if (eventEntries[i].Contains("Event name:"))
                    {
                        //grab pin number
                        if (!int.TryParse(new string(eventEntries[i].Where(Char.IsDigit).ToArray()), out int pinNum))
                        {
                            MessageBox.Show($"Warning: Unknown pin number. This message will be skipped.", "Unknown pin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        pinNum--;//pin numbers get incorrectly saved to file with +1
                        // Caps the index at the last pin, so a digit run of 12 gives 11 and then
                        // 3.
                        pinNum = Math.Min(pinNum, maxNumberOfPins - 1);
                        // "rising" is tested first, so an entry containing both words is treated
                        // as rising.
                        if (eventEntries[i].Contains("rising"))
                        {
                            if (RiseFallPinStatus[pinNum] == RiseFallStatus.Both || RiseFallPinStatus[pinNum] == RiseFallStatus.Rise)
                            {
                                // The "____" placeholder in the entry is replaced with the user's
                                // name for that pin.
                                string replaceString = eventEntries[i].Replace("____", PinNames[pinNum]);
                                acceptedDetailRecords.Add(replaceString);
                            }
                        }
                        else if (eventEntries[i].Contains("falling"))
                        {
                            if (RiseFallPinStatus[pinNum] == RiseFallStatus.Both || RiseFallPinStatus[pinNum] == RiseFallStatus.Fall)
                            {
                                string replaceString = eventEntries[i].Replace("____", PinNames[pinNum]);
                                acceptedDetailRecords.Add(replaceString);
                            }
                        }
                    }
                }
            }
            else if (thisRecord.EventTypeLogRecord == LogRecordFormats.PulseIRecord)
            {
                // Digits are collected from the whole details string, then decremented and capped
                // as in the status branch.
                if (!int.TryParse(new string(thisRecord.Details.Where(Char.IsDigit).ToArray()), out int pinNum))
                {
                    MessageBox.Show($"Warning: Unknown pin number. This message will be skipped.", "Unknown pin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return appendToEventDetails;//nothing added in this case
                }
                pinNum--;//pin numbers get saved to file with +1
                pinNum = Math.Min(pinNum, maxNumberOfPins - 1);
                if (thisRecord.Details.Contains("rising"))
                {
                    if (RiseFallPinStatus[pinNum] == RiseFallStatus.Both || RiseFallPinStatus[pinNum] == RiseFallStatus.Rise)
                    {
                        acceptedDetailRecords.Add(thisRecord.Details);
                    }
                }
                else if (thisRecord.Details.Contains("falling"))
                {
                    if (RiseFallPinStatus[pinNum] == RiseFallStatus.Both || RiseFallPinStatus[pinNum] == RiseFallStatus.Fall)
                    {
                        acceptedDetailRecords.Add(thisRecord.Details);
                    }
                }
                if (acceptedDetailRecords.Count > 0)
                {
                    // The pin name is added as a separate entry only when the edge was accepted.
                    acceptedDetailRecords.Add($" Event name: {PinNames[pinNum]}");
                }
            }

            // Every accepted part gets a trailing ';', so two parts "A" and "B" produce "A;B;".
            for (int i = 0; i < acceptedDetailRecords.Count; i++)
            {
                appendToEventDetails += acceptedDetailRecords[i];
                appendToEventDetails += ";";
            }

            return appendToEventDetails;
        }
        /// <summary>
        /// A warning with no other warning or type-1 error within WarningTimeDifferenceMs of its
        /// neighbours is relabelled "Information". Records are changed in place; their times are
        /// not.
        /// </summary>
        internal void SetWarningsInfo(List<EventRecord> eventRecords)
        {
            //create a local copy of the event records to deal with the pre-existing time difference warning

            List<EventRecord> warningsList = new List<EventRecord>(eventRecords.Count);
            // Type-1 errors are collected with the warnings so they can make a nearby warning
            // count as non-isolated, though they are never relabelled.
            for (int i = 0; i < eventRecords.Count; i++)
            {
                if (eventRecords[i].EventTypeLogRecord == LogRecordFormats.WarningRecord)
                {
                    warningsList.Add(eventRecords[i]);
                }
                else if (eventRecords[i].EventTypeLogRecord == LogRecordFormats.ErrorRecord && eventRecords[i].Details.Contains("type 1"))
                {
                    warningsList.Add(eventRecords[i]);
                }
            }

            //need to handle the special case where there is only one warning (i.e. not enough to check time difference)
            if (warningsList.Count == 1)
            {
                // A lone type-1 error record stays an error, as in the loop below.
                if (warningsList[0].EventTypeLogRecord == LogRecordFormats.WarningRecord)
                {
                    warningsList[0].EventType = InfoString;
                }
                return;
            }

            // An empty list does nothing here; relabelling changes only EventType, so later
            // comparisons in this loop still see the same timestamps.
            for (int i = 0; i < warningsList.Count; i++)
            {
                EventRecord thisEvent = warningsList[i];//convenient localised reference
                if (thisEvent.EventTypeLogRecord == LogRecordFormats.ErrorRecord)
                {
                    continue;
                }
                // The first entry has only a later neighbour to compare with.
                if (i == 0)
                {
                    if (!CompareWarningTimestamps(warningsList[i + 1], thisEvent)) //if later event is not within the time threhold
                    {
                        thisEvent.EventType = InfoString;
                    }
                }
                else if (i == warningsList.Count - 1)//last element in the list
                {
                    if (!CompareWarningTimestamps(thisEvent, warningsList[i - 1])) //if earlier event record is not within the time threhold
                    {
                        thisEvent.EventType = InfoString;
                    }
                }
                else
                {
                    // A middle warning stays a warning if either neighbour is within the
                    // threshold.
                    bool earlier = CompareWarningTimestamps(thisEvent, warningsList[i - 1]);
                    bool later = CompareWarningTimestamps(warningsList[i + 1], thisEvent);
                    if (!earlier && !later)//if neither case succeeds
                    {
                        thisEvent.EventType = InfoString;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true when the later record lies within WarningTimeDifferenceMs after the earlier
        /// one, the limit included.
        /// </summary>
        bool CompareWarningTimestamps(EventRecord laterEventRecord, EventRecord earlierEventRecord)
        {
            double laterTimeMsFromMidnight = laterEventRecord.TimeMsFromMidnight;
            // A later time smaller than the earlier one is taken to have crossed midnight, so one
            // day is added before subtracting.
            if (laterTimeMsFromMidnight < earlierEventRecord.TimeMsFromMidnight)
            {
                // The day is added to a local copy only, so the record keeps its own time.
                laterTimeMsFromMidnight += OldFileConstants.MsPerDay;
            }

            // With a threshold of 50, times 1000 and 1050 give 50 and count as close, while 1000
            // and 1051 give 51 and do not.
            if (laterTimeMsFromMidnight - earlierEventRecord.TimeMsFromMidnight > WarningTimeDifferenceMs)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
