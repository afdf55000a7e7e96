/*
 * Parses the older event-log format, in which data comes in 8-byte lines, into display records.
 * ReadHeader consumes the fixed-size initialization elements. It keeps the stimulus period, the
 * DAC resolution and the device ID, which fixes the channel count, and formats every other setting
 * into one summary string. Next, the caller stores the first record line with
 * SetFirstHeaderBuffer, may call SkipRogueZeros to step past all-zero lines, and then calls
 * ReadEventLines repeatedly; each call with a non-zero header consumes one record's payload lines
 * and leaves the line that ended it in headerBuffer as the next record's header. GetDetails turns
 * a record's type, parameter word and payload into its Details text, and relies on StimPeriod,
 * DacResolution and NumberOfChannels already set by ReadHeader. The caller's lineIndex and
 * EventNumber advance by reference, and a parent record is passed through so continuation lines
 * can take the number of the free-text or comment record they extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// This class inherits from the FileParser base class and provides Japanese-language-build-format file parsing. This format is 
    /// used by the A3038, A3042, A3036, and other similar firmware versions.
    /// </summary>
    public class OldFileParser : FileParser
    {
        /// <summary>
        /// Payload line count expected in a recording-parameters record for the detected hardware;
        /// ReadHeader sets it to 20, 21 or 24 together with the channel count.
        /// </summary>
        private uint RecordingParamsRecordPayloadLines { get; set; }
        /// <summary>
        /// The current line, which is the header of the record ReadEventLines will decode next.
        /// SetFirstHeaderBuffer must run before the first SkipRogueZeros or ReadEventLines call,
        /// because both read this value straight away; after that, those two methods keep it
        /// advanced.
        /// </summary>
        private byte[] headerBuffer { get; set; }

        /// <summary>
        /// Reads header elements until one carries the delimiter value or MaxHeaderElements have
        /// been read, and returns the descriptive text for every setting not stored in a property.
        /// Because the stored settings feed GetDetails later, this must run before any record is
        /// parsed.
        /// </summary>
        internal string ReadHeader(BinaryReader br)
        {
            uint headerBufferValue;
            // Setting text is appended after this prefix, so a header with no extra settings
            // returns just the prefix.
            string detailsCat = "General information (when this file was initialized): ";
            int readHeaderLinesRead = 0;
            do //Read header one line at a time
            {
                // Each element is HeaderElementSize bytes; this local array hides the headerBuffer
                // property, which this method never touches.
                byte[] headerBuffer = br.ReadBytes(OldFileConstants.HeaderElementSize);
                char type1 = (char)headerBuffer[0];
                char type2 = (char)headerBuffer[1];
                // The value is read as a uint from offset ZoneIndexBytes before the unused check,
                // so the loop condition can test it for every element, unused ones included.
                headerBufferValue = BitConverter.ToUInt32(headerBuffer.SubArray(OldFileConstants.ZoneIndexBytes, OldFileConstants.ParamBytes), 0);
                // Elements where either type byte equals UnusedByte are skipped, but they still
                // count toward the element limit and can still end the loop through their value.
                if ((type1 != OldFileConstants.UnusedByte) && (type2 != OldFileConstants.UnusedByte))
                {
                    // The first two recognized codes are stored for scaling stimulus records in
                    // GetDetails rather than added to the returned text.
                    if ((type1 == 1) && (type2 == 0))   //stim_period
                    {
                        StimPeriod = headerBufferValue;
                    }
                    else if ((type1 == 1) && (type2 == 1)) //dac_resolution
                    {
                        DacResolution = headerBufferValue;
                    }
                    else if ((type1 == 0) && (type2 == 0)) //hw_type
                    {
                        // The device ID decides how many bytes the channel list in a
                        // recording-parameters record spans; an unrecognized ID falls back to the
                        // 16-channel, 21-line layout.
                        Device_ID = (DeviceIdConstant)headerBufferValue;
                        switch (Device_ID)
                        {
                            case DeviceIdConstant.Bat:
                                NumberOfChannels = 16;
                                RecordingParamsRecordPayloadLines = 21;
                                break;
                            case DeviceIdConstant.Mouse:
                                NumberOfChannels = 16;
                                RecordingParamsRecordPayloadLines = 21;
                                break;
                            case DeviceIdConstant.Rat:
                                NumberOfChannels = 32;
                                RecordingParamsRecordPayloadLines = 24;
                                break;
                            case DeviceIdConstant.LpMouse:
                                NumberOfChannels = 8;
                                RecordingParamsRecordPayloadLines = 20;
                                break;
                            default:    //All other device/firmware types - use the most recent version
                                NumberOfChannels = 16;
                                RecordingParamsRecordPayloadLines = 21;
                                break;
                        }
                    }
                    else
                    {
                        // Every other valid setting is rendered by the base-class formatter and
                        // appended with a "; " separator, so the text grows element by element.
                        detailsCat += GetParamDisplay(type1, type2, headerBufferValue, "; ");
                    }
                }
                readHeaderLinesRead++;
            } while ((headerBufferValue != OldFileConstants.HeaderDelimiter) && (readHeaderLinesRead < OldFileConstants.MaxHeaderElements));   //Read all the initialization settings until termination line
            // Reaching the limit is treated as a malformed header: the gathered text is replaced,
            // though properties already assigned keep their values.
            if (readHeaderLinesRead == OldFileConstants.MaxHeaderElements) detailsCat = "Error in event file header";
            return detailsCat;
        }

        /// <summary>
        /// While the current line reads as zero, reads further lines, counting each in lineIndex,
        /// and stops at the first non-zero line, which becomes headerBuffer. It returns false when
        /// MaxRogueZeroes lines were consumed or lineIndex reached FileTotalLines; a non-zero
        /// current line returns true without reading anything.
        /// </summary>
        internal bool SkipRogueZeros(BinaryReader br, ref int lineIndex)
        {
            ulong headerBufferValue64 = BitConverter.ToUInt64(headerBuffer, 0);
            int i = 0;
            if ((headerBufferValue64 == 0) && (lineIndex < OldFileConstants.FileTotalLines))  //2097150 * 8 bytes = 16 MB
            {
                do
                {
                    headerBuffer = br.ReadBytes(OldFileConstants.LineSizeBytes);
                    headerBufferValue64 = BitConverter.ToUInt64(headerBuffer, 0);
                    i++;
                    lineIndex++;
                } while ((headerBufferValue64 == 0) && (i < OldFileConstants.MaxRogueZeroes) && (lineIndex < OldFileConstants.FileTotalLines));
                // Either limit having been reached makes the run of zeros count as the end of
                // usable data.
                if ((i >= OldFileConstants.MaxRogueZeroes) || (lineIndex >= OldFileConstants.FileTotalLines)) return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the caller's first record line as the header, so ReadEventLines has something to
        /// decode on its first call.
        /// </summary>
        internal void SetFirstHeaderBuffer(byte[] headerBuffer) { this.headerBuffer = headerBuffer; }

        /// <summary>
        /// Builds the Details text for one record from its type byte, its 16-bit parameter word,
        /// the payload as text and as bytes, and the payload line count. Types with nothing to
        /// report return an empty string, and unknown types return the payload text unchanged.
        /// </summary>
        private string GetDetails(char type, string payload, byte[] payloadByteArray, ushort parameters, int numPayloadLines)
        {
            LogRecordFormats typeEnum = (LogRecordFormats)type;
            switch (typeEnum)
            {
                case LogRecordFormats.ErrorRecord:
                    // The parameter word carries the fault code; unlisted codes are shown by
                    // number, so code 9 reads "Error number: 9".
                    switch ((RecordingFaultTypes)parameters)
                    {
                        case RecordingFaultTypes.FaultDmaStalled:
                            return "Dropped block (type 0)";
                        case RecordingFaultTypes.FaultSdCardTooSlow:
                            return "Dropped block (type 1)";
                        case RecordingFaultTypes.FaultDmaMisaligned:
                            return "Dropped block (type 2)";
                        case RecordingFaultTypes.FaultMotStalled:
                            return "Motion sensor restart";
                        default:
                            return "Error number: " + Convert.ToString(parameters);
                    }
                case LogRecordFormats.AliveRecord:
                    return "";

                case LogRecordFormats.StimulusRecord:
                    // The low nibble of the parameter word gives the first electrode and its high
                    // byte gives the pulse count, so 0x0A03 yields electrode 3 and 10 pulses.
                    uint electrode1 = (uint)(parameters & 0x0f);
                    uint electrode2 = (uint)(parameters & 0xf0);
                    // Timings and amplitudes are four consecutive ushorts in the first payload
                    // line, each scaled by the header's StimPeriod or DacResolution divided by
                    // 1,000,000; with StimPeriod 500000, a raw phase width of 20 shows as 10.
                    decimal phaseWidth = ((decimal)StimPeriod / 1000000) * BitConverter.ToUInt16(payloadByteArray, 0);
                    decimal pulsePeriod = ((decimal)StimPeriod / 1000000) * BitConverter.ToUInt16(payloadByteArray, 2);
                    decimal amplitude1 = ((decimal)DacResolution / 1000000) * BitConverter.ToUInt16(payloadByteArray, 4);
                    decimal amplitude2 = ((decimal)DacResolution / 1000000) * BitConverter.ToUInt16(payloadByteArray, 6);
                    uint pulses = (uint)(parameters & 0xff00) >> 8;
                    return "Stimulus:{Electrode1 = " + Convert.ToString(electrode1) + "; Electrode2 = " + Convert.ToString(electrode2) + "; Phase Width = " + Convert.ToString(phaseWidth) + "us; Pulse Period = " + Convert.ToString(pulsePeriod) + "us; Amplitude1 = " + Convert.ToString(amplitude1) + "uA; Amplitude2 = " + Convert.ToString(amplitude2) + "uA; Pulse Count = " + Convert.ToString(pulses) + "}";

                case LogRecordFormats.CommentRecord:
                    return payload;

                case LogRecordFormats.ContinuationRecord:
                    return payload;

                case LogRecordFormats.FastResetRecord:
                    return "";

                case LogRecordFormats.NewFileRecord:
                    // Padded to three digits, so parameter 7 reads "File index: 007".
                    return "File index: " + Convert.ToString(parameters).PadLeft(3, '0');

                case LogRecordFormats.LedRecord:
                    if (parameters == 0)
                    {
                        return "Red-LED off";
                    }
                    else
                    {
                        return "Red-LED on";
                    }

                case LogRecordFormats.IrLedRecord:
                    if (parameters == 0)
                    {
                        return "Green/IR-LED off";
                    }
                    else
                    {
                        return "Green/IR-LED on";
                    }

                case LogRecordFormats.TextRecord:
                    return payload;

                case LogRecordFormats.PulseIRecord:
                    // The low byte selects the pin, capped at 3 and shown one-based, so any value
                    // from 3 upward is reported as pin 4. The high byte selects the edge, and an
                    // unrecognized edge leaves the edge word empty in the text.
                    int pinNumber = Math.Min(parameters & 0xff, 3);
                    EdgeTypes risingFallingEdge = (EdgeTypes)((parameters & 0xff00) >> 8);
                    string edgeString = "";
                    if (risingFallingEdge == EdgeTypes.RisingEdge)
                    {
                        edgeString = "rising";
                    }
                    else if (risingFallingEdge == EdgeTypes.FallingEdge)
                    {
                        edgeString = "falling";
                    }
                    return ("Digital in " + edgeString + " edge on pin number " + Convert.ToString(pinNumber + 1));

                case LogRecordFormats.PulseORecord:
                    // Same edge encoding as the input case, except that a train-start edge returns
                    // its own text; no pin number is reported for outputs.
                    EdgeTypes risingFallingEdge2 = (EdgeTypes)((parameters & 0xff00) >> 8);
                    string edgeString2 = "";
                    if (risingFallingEdge2 == EdgeTypes.RisingEdge)
                    {
                        edgeString2 = "rising";
                    }
                    else if (risingFallingEdge2 == EdgeTypes.FallingEdge)
                    {
                        edgeString2 = "falling";
                    }
                    else if (risingFallingEdge2 == EdgeTypes.TrainFirstEdge)
                    {
                        return "Digital out pulse train start"; //Train first pulse record is usually also paired with the pin_o edge record which specifies rising/falling edge
                    }
                    return "Digital out " + edgeString2 + " edge.";

                case LogRecordFormats.IrigRecord:
                    return "IRIG-J2 timecode start.";

                case LogRecordFormats.ModeChangeRecord:
                    // The low byte is the recorded previous mode and the high byte the current
                    // one; the first two payload characters are compared against them.
                    char previousMode = (char)(parameters & 0xff);
                    char currentMode = (char)((parameters & 0xff00) >> 8);
                    char[] modeMem = Encoding.ASCII.GetString(payloadByteArray).ToCharArray();
                    char previousRecordingStatus = modeMem[0];
                    char currentRecordingStatus = modeMem[1];
                    string modeTransition = "";
                    // The parameters hold the recorded previous and current modes and the payload
                    // holds the logger's own status bytes; a mismatch in the first pair reports a
                    // mode entry, and a mismatch in the second reports a recording start or stop.
                    if (previousMode != previousRecordingStatus)
                    {
                        switch ((Modes)previousMode)
                        {
                            case Modes.FlightMode:
                                modeTransition = "baseline";
                                break;
                            case Modes.MonitorMode:
                                modeTransition = "monitor";
                                break;
                            default:
                                modeTransition = "unknown";
                                break;
                        };
                        string transitionDetails = "Entered " + modeTransition + " mode";
                        // Bit 1 of the current mode decides the wording, so 0x03 gives "started
                        // recording" and 0x01 gives "stopped recording".
                        if (currentMode != currentRecordingStatus) transitionDetails += " and " + (((currentMode & 0x2) >> 1 == 1) ? "started recording" : "stopped recording");
                        return transitionDetails;
                    }
                    else if (currentMode != currentRecordingStatus)
                    {
                        if ((currentMode & 0x2) >> 1 == 1)
                        {
                            return "Started recording";
                        }
                        else
                        {
                            return "Stopped recording";
                        }
                    }
                    else
                    {
                        return "";
                    }

                case LogRecordFormats.SyncRecord:
                    return "";

                case LogRecordFormats.RecordingParamsRecord:
                    // The parameter list is walked as 16-bit words covering the record's payload
                    // lines, so 3 eight-byte lines give 12 words. On a little-endian machine, each
                    // copied word's low byte is the first type code and its high byte the second.
                    int payloadTotalChars = numPayloadLines * OldFileConstants.LineSizeBytes;
                    int payloadTotalChars16bit = payloadTotalChars / 2;
                    string detailsCat2 = "";
                    ushort[] payloadByteArray16bit = new ushort[payloadByteArray.Length / 2];
                    Buffer.BlockCopy(payloadByteArray, 0, payloadByteArray16bit, 0, payloadByteArray.Length);
                    for (int i = 0; i < payloadTotalChars16bit; i++)
                    {
                        char type1 = (char)(payloadByteArray16bit[i] & 0x00ff);
                        char type2 = (char)((payloadByteArray16bit[i] & 0xff00) >> 8);
                        // A channel-list entry is followed by one byte per channel, starting at
                        // the next word, and the index skips NumberOfChannels/2 words to pass
                        // them; with 16 channels that is 8 words.
                        if ((type1 == 7) && (type2 == OldFileConstants.ChannelListIndicator))  //Special case with an array of values at the end
                        {
                            byte[] thresholdTemp = payloadByteArray.SubArray(2 * (i + 1), (int)NumberOfChannels);
                            int[] thresholdTemp2 = new int[thresholdTemp.Length];
                            for (int j = 0; j < (int)NumberOfChannels; j++)
                            {
                                thresholdTemp2[j] = thresholdTemp[j];
                            }
                            detailsCat2 += GetParamDisplay(type1, type2, 0, "; ", thresholdTemp2);
                            i += (int)NumberOfChannels / 2;
                        }
                        else if ((type1 != OldFileConstants.UnusedByte) && (type2 != OldFileConstants.UnusedByte))
                        {
                            // A normal entry holds a uint in the two words after its type word.
                            // Adding 2 plus the loop's own increment moves 3 words, or 6 bytes, to
                            // the next entry, while unused words are passed one at a time.
                            uint payloadValue = BitConverter.ToUInt32(payloadByteArray, 2 * (i + 1));
                            detailsCat2 += GetParamDisplay(type1, type2, payloadValue, "; ");
                            i += 2;
                            if ((type1 == 0) && (type2 == 28)) HwVersion = (int)payloadValue;   //The firmware version line
                        }
                    }
                    return detailsCat2;

                case LogRecordFormats.ParamChangeRecord:
                    // The parameter word's low and high bytes are the two type codes and the first
                    // four payload bytes are the new value, rendered by the same formatter as the
                    // header but with no trailing separator.
                    return GetParamDisplay((char)(parameters & 0xff), (char)((parameters & 0xff00) >> 8), BitConverter.ToUInt32(payloadByteArray, 0), "");

                case LogRecordFormats.DinStatusRecord:
                    // Port status and event status are uints at payload bytes 8 and 12. Each set
                    // event bit reports an edge on pin bit+1, rising if the matching port bit is
                    // set, so event 0x5 with status 0x1 gives a rising edge on pin 1 and a falling
                    // edge on pin 3.
                    uint inputStatus = BitConverter.ToUInt32(payloadByteArray, 8);
                    uint inputEventStatus = BitConverter.ToUInt32(payloadByteArray, 12);
                    string twoStatusBytesOut = "Digital input port status = 0x" + Convert.ToString((int)inputStatus, 16).PadLeft(8, '0') + "; Digital input event status = 0x" + Convert.ToString((int)inputEventStatus, 16).PadLeft(8, '0') + ";";
                    const int bitsInStatusInt = 32;
                    for (int i = 0; i < bitsInStatusInt; i++)
                    {
                        if (BitwiseCheck(inputEventStatus, i))
                        {
                            if (BitwiseCheck(inputStatus, i))
                            {
                                twoStatusBytesOut += " Digital in rising edge on pin number " + Convert.ToString(i + 1) + string.Format(". Event name: {0};", placeHolderName);
                            }
                            else
                            {
                                twoStatusBytesOut += " Digital in falling edge on pin number " + Convert.ToString(i + 1) + string.Format(". Event name: {0};", placeHolderName);
                            }
                        }
                    }
                    return twoStatusBytesOut;

                case LogRecordFormats.ShutdownRecord:
                    return "Logger was automatically shut down.";

                case LogRecordFormats.GpsOnePpsRecord:
                    return "";

                case LogRecordFormats.GpsTimeRecord:
                    // The time text is cut from the payload characters at fixed offsets from
                    // OldFileConstants; a payload shorter than that range makes Substring throw.
                    return "GPS time = " + payload.Substring(OldFileConstants.GpsStringTimePosition, OldFileConstants.GpsStringTimeLength);

                case LogRecordFormats.StartupRecord:
                    string range;
                    // The uint at payload byte 4 selects the range label and the uint at byte 0 is
                    // the frequency in Hz; unlisted rates read "Unknown Range".
                    switch ((AvailableDataRates)BitConverter.ToUInt32(payloadByteArray, 4))
                    {
                        case AvailableDataRates.VerySlowRate: range = "Long Range"; break;
                        case AvailableDataRates.SlowRate: range = "Medium Range"; break;
                        case AvailableDataRates.MediumRate: range = "Standard Range"; break;
                        case AvailableDataRates.FastRate: range = "FCC Compliant Range"; break;
                        default: range = "Unknown Range"; break;
                    }
                    return "Communication Frequency = " + Convert.ToString(BitConverter.ToUInt32(payloadByteArray, 0)) + "Hz; Communication Range = " + range;

                case LogRecordFormats.BeepRecord:
                    return "";

                case LogRecordFormats.WarningRecord:
                    // Only a zero code in the first payload ushort produces text; any other
                    // warning code yields an empty string.
                    if (BitConverter.ToUInt16(payloadByteArray, 0) == 0)
                    {
                        return "Data buffer is nearly full";
                    }
                    else
                    {
                        return "";
                    }

                default:
                    return payload;
            }
        }

        //Main payload-reading/parsing routine - returns a line record every time the function is called (i.e., gets called from the main form repeatedly until exhausted)
        internal EventRecord ReadEventLines(BinaryReader br, ref int lineIndex, ref int EventNumber, EventRecord parentRecord)
        {
            // In the header line, bytes 0-3 hold the timestamp, bytes 4-5 the parameter word and
            // byte 6 the record type. An all-zero header returns a blank EventRecord, reads
            // nothing and leaves headerBuffer as it is, so calling again gives the same result
            // until SkipRogueZeros moves past it.
            ulong headerBufferValue64 = BitConverter.ToUInt64(headerBuffer, 0);
            byte[] payloadByteArray = new byte[headerBuffer.Length];
            EventRecord thisRecordInfo = new EventRecord();
            string detailsCat = "";
            headerBuffer.CopyTo(payloadByteArray, 0);
            if (headerBufferValue64 != 0)  //Zero ms / zero-line records are non-existent / the end of the file
            {

                string payload = "";    //Stores the payload for each record (varies)
                int payloadNumLines = 0;
                // Payload bytes are gathered here for GetDetails; the buffer doubles whenever the
                // next line would overflow it, so a record may span any number of lines.
                byte[] payloadBuffer = new byte[OldFileConstants.MaxPayloadBytes];

                // Only the low 32 bits of the header form the timestamp; it is held as a double so
                // the payload-time branch can store a fractional value in the same variable.
                double headerBufferValue32 = BitConverter.ToUInt32(headerBuffer, 0);
                char recordType = (char)headerBuffer[6]; //Supports all sub-le7.2 firmware
                ushort parameters = BitConverter.ToUInt16(headerBuffer, 4);

                //Event record type, timestamp (for most)
                thisRecordInfo.EventType = EventParser.DecodeEventType(recordType); //Get the record type
                ulong payloadPesudo64;
                do  //Each successive 8-byte payloadByteArray
                {
                    payloadByteArray = br.ReadBytes(OldFileConstants.LineSizeBytes);  //Read the next line and store it in the designated header buffer for next iteration
                    payloadPesudo64 = BitConverter.ToUInt64(payloadByteArray, 0);
                    char[] lineChars = Encoding.ASCII.GetString(payloadByteArray).ToCharArray();
                    // The loop ends on a line whose byte 7 is the separator, which is the next
                    // record's header, or on an all-zero line; either way that line is neither
                    // added to the payload nor counted in lineIndex.
                    if ((payloadByteArray[7] == OldFileConstants.EventSeparatorByte) || (payloadPesudo64 == 0)) break; //Termination line 0x1d
                    if ((payloadNumLines * OldFileConstants.LineSizeBytes) + payloadByteArray.Length > payloadBuffer.Length)
                    {
                        Array.Resize(ref payloadBuffer, payloadBuffer.Length * 2);
                    }
                    Buffer.BlockCopy(payloadByteArray, 0, payloadBuffer, payloadNumLines * OldFileConstants.LineSizeBytes, payloadByteArray.Length);
                    // The text form keeps every byte, including any zero padding, as a character;
                    // GetDetails returns it as is for comment, text and continuation records.
                    payload += new String(lineChars); //Convert the bytes to Char(s) then add the string of characters to the string buffer for payloadByteArray
                    payloadNumLines++;
                    lineIndex++;    //Keep track of total lines read (important when resuming a new file session)
                } while (payloadByteArray[7] != OldFileConstants.EventSeparatorByte);                   //Termination line, marks the end of the data for this specific record - aka an "entry" - NOTE: The payloadByteArray length for each line is fixed, one line = 8 bytes on these older files
                // Keeping the terminating line here is what chains the records through the file:
                // the next call decodes it as its header.
                headerBuffer = payloadByteArray;  //Set it for next call of this method

                detailsCat = GetDetails(recordType, payload, payloadBuffer, parameters, payloadNumLines);
                thisRecordInfo.Details = detailsCat;

                LogRecordFormats typeEnum = (LogRecordFormats)recordType;
                thisRecordInfo.EventTypeLogRecord = typeEnum;

                // Continuation records take the number of the last free-text or comment record
                // held in parentRecord. They get no time fields and leave EventNumber unchanged.
                if (typeEnum == LogRecordFormats.ContinuationRecord)
                {
                    thisRecordInfo.EventType = "Continuation record";  //Continuation record - this payload's event/line belongs to the previous #
                    thisRecordInfo.EventNumber = parentRecord.EventNumber;
                }
                else
                {
                    // These record types are timed by the transceiver. Every other type except
                    // startup records is logger-timed, and startup records report no source even
                    // though their timestamp is still converted below.
                    if ((typeEnum == LogRecordFormats.PulseIRecord) || (typeEnum == LogRecordFormats.PulseORecord) || (typeEnum == LogRecordFormats.IrigRecord) || (typeEnum == LogRecordFormats.GpsOnePpsRecord) || (typeEnum == LogRecordFormats.GpsTimeRecord) || (typeEnum == LogRecordFormats.DinStatusRecord))
                    {
                        if (headerBufferValue32 == OldFileConstants.FineTimingMarker)
                        {
                            thisRecordInfo.TimeSource = "Transceiver";  //However, if they're using one and it hasn't connected yet on startup (or unpaired temporarily), the timestamp will be 0xffffffff, so account for that here
                        }
                        else
                        {
                            if (typeEnum == LogRecordFormats.PulseIRecord)
                            {
                                uint pulseTime = (uint)headerBufferValue32;
                                // Timestamps at or above one day (1382400000 sixteenths of a ms)
                                // are brought back into the day, so 1400000000 becomes 17600000.
                                while (pulseTime >= OldFileConstants.Ms16PerDay)
                                {
                                    pulseTime -= OldFileConstants.Ms16PerDay;
                                }

                                thisRecordInfo.TimeMsFromMidnight = pulseTime;
                                thisRecordInfo.TimeStamp = DateTimeConversion.ConvertTime(pulseTime, true);
                            }
                            // Other transceiver-timed records with a valid header timestamp
                            // take it below, as logger records do; only 0xffffffff sends them to
                            // the payload time.
                            thisRecordInfo.TimeSource = "Transceiver";
                        }
                    }
                    else     //Normal case
                    {
                        if (typeEnum == LogRecordFormats.StartupRecord)
                        {
                            thisRecordInfo.TimeSource = "None";
                        }
                        else if (headerBufferValue32 == OldFileConstants.FineTimingMarker)
                        {
                            thisRecordInfo.TimeSource = "Logger";
                        }
                        else
                        {
                            thisRecordInfo.TimeSource = "Logger";
                        }
                    }

                    if (headerBufferValue32 == OldFileConstants.FineTimingMarker)  //If the timestamp is the 0xffffffff flag, take the time from the payload instead
                    {
                        // The payload time is the first eight payload bytes read as a signed long.
                        // After the division it is wrapped into one day with MsPerDay and
                        // TimeStamp is left empty, so only TimeMsFromMidnight carries the time.
                        headerBufferValue32 = BitConverter.ToInt64(payloadBuffer, 0) / 600000d;   //Convert to 1.67ms/DSP count
                        while (headerBufferValue32 >= OldFileConstants.MsPerDay)
                        {
                            headerBufferValue32 -= OldFileConstants.MsPerDay;
                        }
                        thisRecordInfo.TimeStamp = "";
                        thisRecordInfo.TimeMsFromMidnight = headerBufferValue32;
                    }
                    else
                    {
                        uint loggerTime = (uint)headerBufferValue32;
                        while (loggerTime >= OldFileConstants.Ms16PerDay)
                        {
                            loggerTime -= OldFileConstants.Ms16PerDay;
                        }
                        thisRecordInfo.TimeStamp = DateTimeConversion.ConvertTime(loggerTime, true);
                        // The header counts sixteenths of a millisecond, so integer division by 16
                        // gives whole milliseconds: 17600000 becomes 1100000, and 17600007 also
                        // becomes 1100000.
                        thisRecordInfo.TimeMsFromMidnight = loggerTime / 16;
                    }

                    if (typeEnum == LogRecordFormats.RecordingParamsRecord)
                    {
                        thisRecordInfo.Details = detailsCat;
                    }

                    thisRecordInfo.EventNumber = EventNumber;  //Assign event number to each line - if it's a header file line, line number is 0 - see below
                    if (typeEnum != LogRecordFormats.ContinuationRecord) EventNumber++; //Normally, bump the event number counter (continuation records use the same loop count as the parent record)
                    // Free-text and PC comment records become the new parent, so continuation
                    // records that follow carry their number; parentRecord must therefore be
                    // non-null for these types and for continuation records.
                    if ((thisRecordInfo.EventType.Equals("Free text")) || thisRecordInfo.EventType.Equals("PC-generated comment"))
                    {
                        parentRecord.UpdateEventRecord(thisRecordInfo.EventNumber, thisRecordInfo.TimeStamp, thisRecordInfo.TimeMsFromMidnight, thisRecordInfo.TimeSource, thisRecordInfo.EventType, thisRecordInfo.Details);  //Updates the parent record used for following continuation records
                        parentRecord.EventTypeLogRecord = thisRecordInfo.EventTypeLogRecord;
                    }
                }

            }
            // Returns the filled record, or a blank one if the header was zero; in the filled case
            // headerBuffer already holds the next record's header.
            return thisRecordInfo;
        }
    }
}
