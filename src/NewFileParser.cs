using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// Setup to be able to extract events from v113 and later files.
    /// </summary>
    public class NewFileParser : FileParser
    {

        #region Block Parameters
        /// <summary>
        /// Identifies type of file.
        /// </summary>
        private UInt32 FileFormatId { get; set; }

        /// <summary>
        /// Size of the blocks in the file.
        /// </summary>
        private UInt32 SizeOfBlock { get; set; }

        /// <summary>
        /// Number of blocks in the file.
        /// </summary>
        private UInt32 NumberOfBlocksInFile { get; set; }

        /// <summary>
        /// Timestamp from midnight in millisecods from the new file event.
        /// </summary>
        private UInt32 TimeStampMsFromMidnight { get; set; }

        #endregion Block Parameters

        #region Partition Information

        /// <summary>
        /// Byte offset to the event data.
        /// </summary>
        private int OffsetOfEventData { get; set; }

        /// <summary>
        /// Number of raw bytes representing event data
        /// </summary>
        private int EventDataSizeInBytes { get; set; }

        /// <summary>
        /// byte array of event data
        /// </summary>
        private byte[] EventData { get; set;}

        #endregion Partition Information

        public NewFileParser()
        {
        }

        /// <summary>
        /// Parses the event file block header into separate members
        /// </summary>
        /// <param name="headerBytes">Array containing header bytes.</param>
        /// <returns>Boolean indicating whether the read of the block header was successful or not.</returns>
        internal bool ParseBlockHeader(byte[] headerBytes)
        {

            // The first eight bytes must hold the fixed block signature, read as a little-endian
            // 64-bit integer.
            bool blockHeaderState = CheckBlockConstId(headerBytes.SubArray(NewFileConstants.ConstIdStartIndex, NewFileConstants.ConstIdNumBytes));

            //If the current block signature was not valid ergo the block is corrupted.
            if (blockHeaderState == false)
                return false;

            FileFormatId = BitConverter.ToUInt32(headerBytes, NewFileConstants.FileFormatStartIndex);

            SizeOfBlock = BitConverter.ToUInt32(headerBytes, NewFileConstants.BlockSizeStartIndex);

            if (SizeOfBlock == 0)
                return false;

            // The block count comes from the fixed file size divided by this block size; any
            // remainder is dropped, and a zero size was rejected above so the division is always
            // valid.
            NumberOfBlocksInFile = NewFileConstants.BytesInFile / SizeOfBlock;

            TimeStampMsFromMidnight = BitConverter.ToUInt32(headerBytes, NewFileConstants.TimeStampStartIndex);

            // The partition information starts at byte 24 and is 84 bytes long, so the header must
            // be at least 108 bytes.
            ParsePartitionInformation(headerBytes.SubArray(NewFileConstants.PartitionInformationStartIndex, NewFileConstants.PartitionInformationNumBytes));

            return true;

        }

        /// <summary>
        /// Setter of block event data.
        /// </summary>
        /// <param name="eventData">Event data to set.</param>
        internal void SetEventData(byte[] eventData)
        {
            EventData = eventData;
        }


        /// <summary>
        /// Searches for indices where the event marker appears in event bytes.
        /// </summary>
        /// <returns>List of indices where the event marker begins.</returns>
        internal List<int> GetEventIndices()
        {

            List<int> indicesFound = new List<int>();

            // The marker is the four-byte pattern 0x59595959, so the byte order does not matter. A
            // match inside the bytes of the record before it, such as a text ending in 'Y' just
            // before the next marker, is data and not a record start, so it is dropped.
            indicesFound = EventData.ToArray().FindSubarray(BitConverter.GetBytes(NewFileConstants.EventFile.EventHeader.EventStartConstId));
            int recordEnd = 0;
            indicesFound = indicesFound.FindAll(i =>
            {
                if (i < recordEnd) return false;
                recordEnd = i + BitConverter.ToUInt16(EventData, i + NewFileConstants.EventFile.EventHeader.EventRecordSizeOffset);
                return true;
            });

            return indicesFound;

        }




        /// <summary>
        /// Parse event record into EventRecord class members and return it.
        /// </summary>
        /// <param name="startIndex">Start index of the event record in the event bytes.</param>
        internal EventRecord ParseEventRecord(int startIndex)
        {

            EventRecord eventRecord = new EventRecord();

            // The record size at offset 4 counts the whole record, including its 16-byte header,
            // from the marker onward.
            int eventSize = BitConverter.ToUInt16(EventData, startIndex + NewFileConstants.EventFile.EventHeader.EventRecordSizeOffset);

            byte[] eventRecordBytes = EventData.SubArray(startIndex, eventSize);

            // The record type is a single byte at offset 6 and is used directly as the
            // LogRecordFormats value.
            char type = (char)eventRecordBytes[NewFileConstants.EventFile.EventHeader.DescriptorByteOffset];

            LogRecordFormats logRecordFormat = (LogRecordFormats)type;
            
            // The raw stamp is scaled by 16/600000, so a raw value of 37,500 gives 1.0; the result
            // is stored divided by 16 again in TimeMsFromMidnight, so the two fields are in
            // different units.
            double timeStampMsFromMidnight = ((double)(BitConverter.ToUInt64(eventRecordBytes, NewFileConstants.EventFile.EventHeader.TimeStampOffset) * NewFileConstants.EventFile.EventHeader.TimeStampFactor) / 600000);
            // The cast to uint truncates any fractional part before the time is formatted.
            string parsedTime = DateTimeConversion.ConvertTime((uint)timeStampMsFromMidnight, true);

            int offsetOfDetails = NewFileConstants.EventFile.EventHeader.EventParametersOffset;
            // Details are everything after the 16-byte header: 4 bytes of marker, 2 of size, 1 of
            // type, 1 unused byte and 8 bytes of time stamp.
            string details = GetDetails(type, eventRecordBytes.SubArray(offsetOfDetails, eventRecordBytes.Length - offsetOfDetails));
            eventRecord.Details = details;


            // Can't distinguish between different time continuation events other than based on
            // file event relevance, so string instead of value returned from EventParser
            if (logRecordFormat == LogRecordFormats.ContinuationRecord)
            {
                eventRecord.EventType = "Continuation record";
            }
            else
            {

                eventRecord.EventType = EventParser.DecodeEventType(type);

            }


            switch (logRecordFormat)
            {
                //IRIG clock events
                case LogRecordFormats.PulseIRecord:
                // These record kinds carry transceiver time; the startup record has no time
                // source, and every other kind uses the logger clock.
                case LogRecordFormats.PulseORecord:
                case LogRecordFormats.IrigRecord:
                case LogRecordFormats.GpsOnePpsRecord:
                case LogRecordFormats.GpsTimeRecord:
                case LogRecordFormats.DinStatusRecord:

                    eventRecord.TimeSource = "Transceiver";

                    break;

                case LogRecordFormats.StartupRecord:

                    eventRecord.TimeSource = "None";

                    break;

                default:

                    eventRecord.TimeSource = "Logger";

                    break;
            }

            eventRecord.TimeStamp = parsedTime;
            // This value is timeStampMsFromMidnight divided by 16 once more, so it does not match the
            // value used for the formatted time stamp.
            eventRecord.TimeMsFromMidnight = timeStampMsFromMidnight / NewFileConstants.EventFile.EventHeader.TimeStampFactor;
            eventRecord.EventTypeLogRecord = logRecordFormat;

            return eventRecord;

        }


        /// <summary>
        /// Extracts the event bytes from the file stream and returns it to generate the fileBytes member of the format.
        /// </summary>
        /// <param name="fs">FileStream for current file</param>
        /// <returns>List of bytes for the events in the file.</returns>
        internal List<byte> ExtractEventBytes(FileStream fs, BinaryReader br)
        {

            // Event data takes the same offset and length in every block, so after the first read
            // each seek skips the remaining SizeOfBlock - EventDataSizeInBytes bytes to land at
            // the same place in the next block.
            fs.Seek(OffsetOfEventData, SeekOrigin.Begin);

            List<byte> eventBytes = new List<byte>(16777216);

            eventBytes.AddRange(br.ReadBytes(EventDataSizeInBytes));

            // The loop starts at 1 because the first block was read above. Near the end of the
            // file, ReadBytes can return fewer bytes than requested without raising an error.
            for (int i = 1; i < NumberOfBlocksInFile; i++)
            {
                fs.Seek(SizeOfBlock - EventDataSizeInBytes, SeekOrigin.Current);

                eventBytes.AddRange(br.ReadBytes(EventDataSizeInBytes));
            }

            return eventBytes;

        }



        /// <summary>
        /// Parses the partition information of the block header.
        /// </summary>
        /// <param name="partitionInformation">Partition information bytes</param>
        private void ParsePartitionInformation(byte[] partitionInformation)
        {

            // The partition area is read as a table of 32-bit words in groups of three: type,
            // offset and size. The 84 bytes that ParseBlockHeader passes give 21 words, which is
            // seven entries.
            uint[] eventDataBlockData = new uint[partitionInformation.Length / 4];
            Buffer.BlockCopy(partitionInformation, 0, eventDataBlockData, 0, partitionInformation.Length);

            // If more than one entry has type 1, the last one wins; if none does, the offset and
            // size keep their earlier values.
            for (int i = 0; i < eventDataBlockData.Length; i += NewFileConstants.SizeOfDataStructureAsUInt32)
            {

                //if partition type == 1
                //  Records event data information of the file.
                if (eventDataBlockData[i] == 0x01)
                {
                    OffsetOfEventData = (int)eventDataBlockData[i + NewFileConstants.DataStruct.PartitionStart];
                    EventDataSizeInBytes = (int)eventDataBlockData[i + NewFileConstants.DataStruct.PartitionSize];
                }
            }
        }

        /// <summary>
        /// Verify the block header.
        /// </summary>
        /// <param name="constIdInBytes">block signature bytes.</param>
        /// <returns>Boolean flag whether block signature is valid or not.</returns>
        private Boolean CheckBlockConstId(byte[] constIdInBytes)
        {
            long constId = BitConverter.ToInt64(constIdInBytes, 0);
            return (constId == NewFileConstants.ConstId);
        }


        /// <summary>
        /// Gets the details of event record based on event type.
        /// </summary>
        /// <param name="type">type of event record</param>
        /// <param name="details">RawBytes of event record</param>
        /// <returns>String denoting details specific to event record.</returns>
        private string GetDetails(char type, byte[] details)
        {

            string result;

            LogRecordFormats logRecordFormat = (LogRecordFormats)type;

            switch(logRecordFormat)
            {

                case LogRecordFormats.ErrorRecord:

                    UInt16 error = BitConverter.ToUInt16(details, 0x00);
                    switch(error)
                    {
                        case (ushort)RecordingFaultTypes.FaultDmaStalled:
                            return "Dropped block (type 0)";
                        case (ushort)RecordingFaultTypes.FaultSdCardTooSlow:
                            return "Dropped block (type 1)";
                        case (ushort)RecordingFaultTypes.FaultDmaMisaligned:
                            return "Dropped block (type 2)";
                        case (ushort)RecordingFaultTypes.FaultMotStalled:
                            return "Motion sensor restart";
                        default:
                            return "Error number: " + Convert.ToString(error);
                    }
                case LogRecordFormats.AliveRecord:

                    return "";

                case LogRecordFormats.StimulusRecord:

                    UInt16 phaseWidth = BitConverter.ToUInt16(details, NewFileConstants.EventFile.StimulusEventParameters.PhaseWidthOffset);
                    UInt16 pulsePeriod = BitConverter.ToUInt16(details, NewFileConstants.EventFile.StimulusEventParameters.PulsePeriodOffset);
                    UInt16 amplitude1 = BitConverter.ToUInt16(details, NewFileConstants.EventFile.StimulusEventParameters.AmpAOffset);
                    UInt16 amplitude2 = BitConverter.ToUInt16(details, NewFileConstants.EventFile.StimulusEventParameters.AmpBOffset);
                    // The low nibble is the first electrode and the high nibble the second; for
                    // example, 0x52 gives electrode 2 and electrode 5.
                    byte electrode = details[NewFileConstants.EventFile.StimulusEventParameters.MuxByteOffset];
                    //The lower nibble indicates the electrode number.
                    int electrode1 = electrode & 0x0F;
                    //The upper nibble indicates the next electrode number.
                    int electrode2 = electrode >> 4;
                    byte pulseCount = details[NewFileConstants.EventFile.StimulusEventParameters.PulseCountOffset];

                    return "Stimulus:{Electrode1 = " + electrode1 + "; Electrode2 = " + electrode2 +
                        ", Phase Width = " + phaseWidth + "us; Pulse Period = " + pulsePeriod + "us; Amplitude1 = " + amplitude1 + "uA; Amplitude2 = " + amplitude2 + "uA; Pulse Count = " + pulseCount + "}";

                case LogRecordFormats.CommentRecord:

                    result = Encoding.UTF8.GetString(details, 0, details.Length);
                    return result;

                case LogRecordFormats.ContinuationRecord:

                    result = Encoding.UTF8.GetString(details, 0, details.Length);
                    return result;

                case LogRecordFormats.FastResetRecord:

                    return "";

                case LogRecordFormats.NewFileRecord:

                    result = "";

                    uint date = BitConverter.ToUInt32(details, NewFileConstants.EventFile.NewFile.DateOffset);
                    result += GetParamDisplay('\0', '\x05', date, "; ");

                    result += "File index = " + Convert.ToString(BitConverter.ToUInt16(details, NewFileConstants.EventFile.NewFile.FileNumberOffset)).PadLeft(3, '0') + "; ";
                    // This stores the channel count on the parser as a side effect of building the
                    // display text.
                    NumberOfChannels = BitConverter.ToUInt16(details, NewFileConstants.EventFile.NewFile.NumberOfChannelsOffset);
                    result += "Number of channels = " + NumberOfChannels + "; ";

                    // offset from beginning of new file event to additional parameters
                    int byteIndex = NewFileConstants.EventFile.NewFile.ParametersOffset;

                    result += GetAdditionalParameters(byteIndex, details);

                    return result;

                case LogRecordFormats.LedRecord:
                    
                    if(BitConverter.ToUInt16(details, 0) != 0)
                    {
                        return "First LED on";
                    }
                    else
                    {
                        return "First LED off";
                    }

                case LogRecordFormats.IrLedRecord:

                    if(BitConverter.ToUInt16(details, 0) != 0)
                    {
                        return "Second LED on";
                    }
                    else
                    {
                        return "Second LED off";
                    }

                case LogRecordFormats.TextRecord:

                    result = Encoding.UTF8.GetString(details, 0, details.Length);
                    return result;

                case LogRecordFormats.PulseIRecord:
                    {
                        int pinNumber = details[0];
                        EdgeTypes edgeType = (EdgeTypes)details[1];
                        string edgeTypeString = "";
                        if (edgeType == EdgeTypes.RisingEdge)
                        {
                            edgeTypeString = "rising";
                        }
                        else if (edgeType == 0)
                        {
                            edgeTypeString = "falling";
                        }
                        // Pin numbers are shown one-based here, but the digital output text below
                        // shows the raw pin number.
                        return "Digital in " + edgeTypeString + " edge on pin number " + Convert.ToString(pinNumber + 1);
                    }
                        

                case LogRecordFormats.PulseORecord:
                    {
                        int pinNumber = details[0];
                        EdgeTypes edgeType = (EdgeTypes)details[1];
                        string edgeTypeString = "";
                        if (edgeType == EdgeTypes.RisingEdge)
                        {
                            edgeTypeString = "rising";
                        }
                        else if (edgeType == 0)
                        {
                            edgeTypeString = "falling";
                        }
                        else if (edgeType == EdgeTypes.TrainFirstEdge)
                        {
                            return "Digital out pulse train start";
                        }
                        return "Digital out " + edgeTypeString + " edge on pin " + pinNumber;

                    }
                        

                case LogRecordFormats.IrigRecord:

                    return "IRIG-J2 timecode start.";

                case LogRecordFormats.ModeChangeRecord:
                    {
                        
                        char startTypeFile = (char)details[NewFileConstants.EventFile.ModeChangeParameters.OldModeOffset];
                        char startTypeRealtime = (char)details[NewFileConstants.EventFile.ModeChangeParameters.OldSwitchStateOffset];
                        char endTypeFile = (char)details[NewFileConstants.EventFile.ModeChangeParameters.NewModeOffset];
                        char endTypeRealtime = (char)details[NewFileConstants.EventFile.ModeChangeParameters.NewSwitchStateOffset];

                        string modeString = "";
                        // A change in file mode is reported first, then any change in the
                        // recording state.
                        if (endTypeFile != startTypeFile)
                        {
                            Modes mode = (Modes)endTypeFile;

                            switch (mode)
                            {
                                case Modes.FlightMode:
                                    modeString = "baseline";
                                    break;
                                case Modes.MonitorMode:
                                    modeString = "monitor";
                                    break;
                                default:
                                    modeString = "unkown";
                                    break;
                            }

                            string recordingStatusString = "Entered " + modeString + " mode";
                            if (endTypeRealtime != startTypeRealtime)
                            {
                                recordingStatusString += " and " + (((endTypeRealtime & 0x02) >> 1 != 0) ? "started recording" : "stopped recording");
                            }
                            return recordingStatusString;
                        }
                        else
                        {
                            if (endTypeRealtime != startTypeRealtime)
                            {
                                // Bit 1 of the realtime mode byte is the recording state.
                                int recordingState = (endTypeRealtime & 0x02) >> 1;
                                if (recordingState != 0)
                                {
                                    return "Started recording";
                                }
                                else
                                {
                                    return "Stopped recording";
                                }
                            }
                        }
                        return "";
                    }

                case LogRecordFormats.SyncRecord:

                    return "";

                case LogRecordFormats.RecordingParamsRecord:

                    byteIndex = 0;//Offset to the first zone-index relative to start of this event

                    result = GetAdditionalParameters(byteIndex, details);

                    return result;

                case LogRecordFormats.ParamChangeRecord:
                    {
                        uint newValue = BitConverter.ToUInt32(details, NewFileConstants.EventFile.ParameterChangeParams.NewValueOffset);

                        char zone = (char)details[NewFileConstants.EventFile.ParameterChangeParams.ZoneOffset];
                        char index = (char)details[NewFileConstants.EventFile.ParameterChangeParams.IndexOffset];

                        return GetParamDisplay(zone, index, newValue, "");
                    }

                case LogRecordFormats.DinStatusRecord:
                    {
                        uint inputStatus = BitConverter.ToUInt32(details, 0);
                        uint inputEventStatus = BitConverter.ToUInt32(details, 4);
                        // The bits of the second word mark which pins had an event, and the first
                        // word gives each pin's current level: 1 means a rising edge, 0 a falling
                        // edge.
                        string resultString = "Digital input port status = 0x" + Convert.ToString((int)inputStatus, 16).PadLeft(8, '0') + "; Digital input event status = 0x" 
                                              + Convert.ToString((int)inputEventStatus, 16).PadLeft(8, '0') + ";";
                        for (int pin = 0; pin < 32; pin++)
                        {
                            if (BitwiseCheck(inputEventStatus, pin))
                            {
                                if (BitwiseCheck(inputStatus, pin))
                                {
                                    resultString += " Digital in rising edge on pin number " + Convert.ToString(pin + 1) + String.Format(". Event name: {0};", placeHolderName);
                                }
                                else
                                {
                                    resultString += " Digital in falling edge on pin number " + Convert.ToString(pin + 1) + String.Format(". Event name: {0};", placeHolderName);
                                }
                            }
                        }

                        return resultString;
                    }

                case LogRecordFormats.ShutdownRecord:

                    return "Logger was automatically shut down.";

                case LogRecordFormats.GpsOnePpsRecord:

                    return "";

                case LogRecordFormats.GpsTimeRecord:

                    int terminatorIndex = Array.IndexOf(details, (byte)0x00);
                    if(terminatorIndex >= 0)
                    {
                        details = details.SubArray(0, terminatorIndex);
                    }

                    // The text is cut at the first zero byte and characters 4 to 13 are taken;
                    // Substring throws if fewer than 14 characters remain.
                    return "GPS time = " + Encoding.ASCII.GetString(details).Substring(4, 10);

                case LogRecordFormats.StartupRecord:
                    {
                        uint commFreq = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.RfFrequencyOffset);
                        uint rfDataRate = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.RfDatarateOffset);
                        DeviceIdConstant deviceType = (DeviceIdConstant)BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.DeviceTypeOffset);
                        uint hwVersion = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.HardwareVersionOffset);
                        // The headstage follows the hardware version, as in GetLoggerType.
                        uint headstage = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.HeadStageOffset);

                        string loggerType = GenerateLoggerTypeString(deviceType, hwVersion, headstage);

                        uint swVersion = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.SoftwareVersionOffset);
                        uint moduleID = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.ModuleIdOffset);
                        uint lastFileWritten = BitConverter.ToUInt32(details, NewFileConstants.EventFile.StartupEventParameters.LastFileWrittenOffset);

                        string rangeString;

                        AvailableDataRates dataRate = (AvailableDataRates)rfDataRate;

                        switch (dataRate)
                        {
                            case AvailableDataRates.VerySlowRate:
                                rangeString = "Long Range";
                                break;
                            case AvailableDataRates.SlowRate:
                                rangeString = "Medium Range";
                                break;
                            case AvailableDataRates.MediumRate:
                                rangeString = "Standard Range";
                                break;
                            case AvailableDataRates.FastRate:
                                rangeString = "FCC Compliant Range";
                                break;
                            default:
                                rangeString = "Unknown Range";
                                break;
                        }

                        return "Communication Frequency = " + commFreq + " Hz; Communication Range = " + rangeString + "; Logger Type = " + loggerType + "; SW version = " + swVersion + "; Module ID = " + moduleID
                            + "; Last file written = " + lastFileWritten;
                    }
                        

                case LogRecordFormats.BeepRecord:

                    return "";

                case LogRecordFormats.WarningRecord:

                    if(BitConverter.ToUInt16(details, 0) == 0)
                    {
                        return "Data buffer is nearly full";
                    }

                    return "";

                default:

                    return "";

            }
        }



        /// <summary>
        /// Gets type of logger used from startup event.
        /// </summary>
        /// <param name="details">Event details.</param>
        /// <param name="byteIndex">Byte index offset into event details.</param>
        /// <param name="zone">Zone type of event.</param>
        /// <param name="index">Index of event.</param>
        /// <param name="value">Value of event.</param>
        /// <returns>Parameter text naming the logger type.</returns>
        private string GetLoggerType(byte[] details, ref int byteIndex, char zone, char index, uint value)
        {
            string paramText = GetParamName(zone, index) + " = ";

            DeviceIdConstant deviceType = (DeviceIdConstant)value;

            //Get hardware version.
            byteIndex = byteIndex + NewFileConstants.EventFile.NewFile.SizeOfParameterInBytes;
            var zoneIndexValue = GetZoneIndexValue(details, byteIndex);
            zone = zoneIndexValue.zone;
            index = zoneIndexValue.index;
            value = zoneIndexValue.value;

            // The entry after the device type must be zone 0, index 0x1C for the hardware version;
            // any other entry yields an empty string, with byteIndex left pointing at that entry.
            if (zone != 0 || index != 0x1C)
            {
                return "";
            }

            uint hwVersion = value;

            // The next entry is taken as the headstage value without checking its zone or index.
            byteIndex = byteIndex + NewFileConstants.EventFile.NewFile.SizeOfParameterInBytes;
            zoneIndexValue = GetZoneIndexValue(details, byteIndex);
            zone = zoneIndexValue.zone;
            index = zoneIndexValue.index;
            value = zoneIndexValue.value;

            uint headstage = value;

            return paramText + GenerateLoggerTypeString(deviceType, hwVersion, headstage) + "; ";

        }

        /// <summary>
        /// Generate logger type string.
        /// </summary>
        /// <param name="deviceType">Device type constant extracted from event.</param>
        /// <param name="hwVersion">Hardware version extracted from event.</param>
        /// <param name="headstageValue">Headstage value extracted from event.</param>
        /// <returns>Generated string of logger type.</returns>
        private string GenerateLoggerTypeString(DeviceIdConstant deviceType, uint hwVersion, uint headstageValue)
        {

            string loggerType = "";

            switch (deviceType)
            {
                case DeviceIdConstant.Bat:
                    loggerType += "SpikeLog-16";
                    break;
                case DeviceIdConstant.Rat:
                    // For the Rat device, hardware version 0 with headstage 13 is named
                    // differently; any hardware version other than 0 or 1 gives an empty name.
                    if (hwVersion == 0x00)
                    {
                        if (headstageValue == 13)
                        {
                            loggerType += "SpikeLog64";
                        }
                        else
                        {
                            loggerType += "RatLog-64";
                        }
                    }

                    else if (hwVersion == 0x01)
                    {
                        loggerType += "Ratlog-128";
                    }
                    break;
                case DeviceIdConstant.LpMouse:
                    loggerType += "Low power MouseLog-8";
                    break;
                case DeviceIdConstant.Mouse:
                    if (hwVersion == 0x00 || hwVersion == 0x01 || hwVersion == 0x02)
                    {
                        loggerType += "MouseLog-16";
                    }
                    else if (hwVersion == 0x03)
                    {
                        loggerType += "MouseLog-16V";
                    }
                    else if (hwVersion == 0x04)
                    {
                        loggerType += "MouseLog-16B";
                    }
                    else if (hwVersion == 0x05)
                    {
                        loggerType += "MouseLog-16C";
                    }
                    break;
                case DeviceIdConstant.AudioLog:
                    if (hwVersion == 0x01)
                    {
                        loggerType += "AudioLog1";
                    }
                    else if (hwVersion == 0x02)
                    {
                        loggerType += "AudioLog2";
                    }
                    break;
            }

            return loggerType;
        }

        private string GetAdditionalParameters(int byteIndex, byte[] details)
        {

            ushort EndOfListIndicatorForParamsWithOneEntity = 0xFFFF;

            string additionalParameters = "";

            //Process repeated blocks of zone-index-value structures, with special case
            //of cluster-bits zone which has its zone-index-value followed by an array of values

            var zoneIndexValue = GetZoneIndexValue(details, byteIndex);

            char zone = zoneIndexValue.zone;
            char index = zoneIndexValue.index;
            uint value = zoneIndexValue.value;

            // The zone-index-value list ends at a six-byte entry with zone 0xFF, index 0xFF and
            // value 0xFFFFFFFF; if no such entry exists, reading runs past the end of the details
            // and throws.
            while (zone != 0xFF || index != 0xFF || value != 0xFFFFFFFF)
            {

                // Zone 0 with index 0 starts a multi-entry logger-type group; GetLoggerType
                // advances byteIndex itself, so it must not be advanced here as well.
                if (zone == 0 && index == 0)
                {
                    additionalParameters += GetLoggerType(details, ref byteIndex, zone, index, value);
                }
                else
                {
                    additionalParameters += GetParamDisplay(zone, index, value, "; ");

                    byteIndex += NewFileConstants.EventFile.NewFile.SizeOfParameterInBytes;
                }

                zoneIndexValue = GetZoneIndexValue(details, byteIndex);

                zone = zoneIndexValue.zone;
                index = zoneIndexValue.index;
                value = zoneIndexValue.value;

            }

            // This skips the six-byte terminator entry; the zone and index that follow head a list
            // of 16-bit values ended by 0xFFFF.
            byteIndex += NewFileConstants.EventFile.NewFile.SizeOfParameterInBytes;

            zone = (char)details[byteIndex];
            index = (char)details[byteIndex + 1];
            byteIndex += 2;

            List<int> unknown = new List<int>(256);

            ushort nextUnknown = BitConverter.ToUInt16(details, byteIndex);
            while (nextUnknown != EndOfListIndicatorForParamsWithOneEntity)
            {
                unknown.Add(nextUnknown);

                byteIndex += 2;
                nextUnknown = BitConverter.ToUInt16(details, byteIndex);
            }

            if (unknown.Count > 0)
            {
                // The value passed here is the terminator's value (0xFFFFFFFF), not a value read
                // for this zone and index.
                additionalParameters += GetParamDisplay(zone, index, value, "; ", unknown.ToArray());
            }

            return additionalParameters;
        }


        /// <summary>
        /// Extracts zone, index & value from the event details. 
        /// </summary>
        /// <param name="details">Event detail bytes.</param>
        /// <param name="byteIndex">Offset for specific location in the event detail bytes.</param>
        /// <returns>Zone, index and value read at the offset.</returns>
        private (char zone, char index, uint value) GetZoneIndexValue(byte[] details, int byteIndex)
        {
            char zone = (char)details[byteIndex];
            char index = (char)details[byteIndex + NewFileConstants.EventFile.NewFile.IndexOffsetInParameter];
            uint value = BitConverter.ToUInt32(details, byteIndex + NewFileConstants.EventFile.NewFile.ValueOffsetInParameter);

            return (zone, index, value);
        }

    }
}
