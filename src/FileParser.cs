/*
 * Turns logger configuration parameters into display text. Each parameter is a zone code, an index
 * within that zone, and a 32-bit raw value. GetParamDisplay is the entry point: it handles two raw
 * code pairs itself and otherwise joins GetParamName, GetReadableValue and GetParamUnit into "name
 * = value+unit+delimiter". The three lookups switch on the zone and then, in most zones, on the
 * index, so a new parameter needs matching cases in all three to get a label, a formatted value
 * and a unit. GetReadableValue reads the instance state NumberOfChannels and HwVersion, so these
 * must hold the device's values before it formats channel-dependent or audio filter parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections; // for BitArray
using System.IO;


namespace Event_File_Reader_7_2
{
    /// <summary>
    /// Provides a class that handles parsing of Clinical Logger .bin data files.
    /// </summary>
    public class FileParser
    {
        #region Class vars and private variables
        public const int StreamingOnMask = 0x02;

        internal const string placeHolderName = "____";

        /// <summary>
        /// These are decimal multiples, so dividing by BToMb turns 256,000,000 bytes into 256
        /// rather than the 244.14 that a 1,048,576 divisor would give; GetReadableValue uses both
        /// constants for the file sizes.
        /// </summary>
        public const int BToMb = 1000000;
        public const int BToKb = 1000;
        /// <summary>
        /// These divisors rescale picosecond and nanosecond counts to microseconds. For example, a
        /// MonitorAdcPeriod of 500,000,000 divided by PicoToMicro shows as 500 with the "us" unit.
        /// </summary>
        public const int PicoToMicro = 1000000;
        public const int NanoToMicro = 1000;

        /// <summary>
        /// A one-based hardware revision. GetReadableValue subtracts one to pick the AudioLpfLookup
        /// row, so only the values 1 and 2 index that table; the default of 1 selects the first
        /// row.
        /// </summary>
        protected int HwVersion = 1;

        /// <summary>
        /// Audio low-pass cutoffs in kHz, with one row per hardware revision and one column per
        /// stored code 0 to 3. Each entry in the second row is double the matching entry in the
        /// first row.
        /// </summary>
        private readonly int[,] AudioLpfLookup = { { 5, 10, 20, 40 }, { 10, 20, 40, 80 } };

        // Timer period in microseconds.
        protected uint StimPeriod { get; set; }

        // DAC unit value in microvolts
        protected uint DacResolution { get; set; }

        // Number of channels in the device
        protected uint NumberOfChannels { get; set; }

        internal DeviceIdConstant Device_ID { get; set; }
        #endregion

        #region Print Tool helper methods
        /// <summary>
        /// Converts a raw parameter value into a readable string.
        /// </summary>
        /// <param name="zone"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string GetReadableValue(char zone, char index, UInt32 value, int[] channelList = null)
        {
            // Casts the zone code to ParamZones and the index to that zone's own enum, then
            // returns from inside the matched inner case. No case falls through, and an unmatched
            // code at either level ends in the plain decimal text of value, so unknown parameters
            // still print a number.
            ParamZones parameterZone = (ParamZones)zone;
            switch (parameterZone)
            {
                // Most system parameters print as stored. A few use the DateTimeConversion
                // helpers, the version scaling, or fixed enabled/disabled text.
                case ParamZones.System:
                    SystemZone systemzone = (SystemZone)index;
                    switch (systemzone)
                    {
                        case SystemZone.SanityCheck:
                            // An empty value here still leaves GetParamDisplay's label, " = ",
                            // unit and delimiter around it.
                            return "";
                        case SystemZone.SwVersion:
                            // Stored as thousandths and shown with at least two decimals, e.g.
                            // 1200 becomes "1.20" and 2000 becomes "2.00".
                            return ((decimal)value / 1000).ToString("0.00#");
                        case SystemZone.ModuleId:
                            // Serial numbers shorter than two digits get a leading zero: 7 becomes
                            // "07", while 123 stays "123".
                            return Convert.ToString(value).PadLeft(2, '0');
                        case SystemZone.MsCount:
                            return Convert.ToString(value);
                        case SystemZone.StoredTime:
                            // Stored time and current time both go through
                            // DateTimeConversion.ConvertTime with the same second argument, so
                            // they format alike; the date uses the separate ConvertDate helper.
                            return DateTimeConversion.ConvertTime(value, true);
                        case SystemZone.Date:
                            return DateTimeConversion.ConvertDate(value);
                        case SystemZone.MsReference:
                            return Convert.ToString(value);
                        case SystemZone.BatResolution:
                            return Convert.ToString(value);
                        case SystemZone.TempResolution:
                            return Convert.ToString(value);
                        case SystemZone.ImpResolution:
                            return Convert.ToString(value);
                        case SystemZone.CurentTime:
                            return DateTimeConversion.ConvertTime(value, true);
                        case SystemZone.HwVersion:
                            return Convert.ToString(value);
                        case SystemZone.RTKEnabled:
                            // Only exactly 1 counts as enabled; 2 or any other nonzero value reads
                            // as "disabled".
                            return value == 1 ? "enabled" : "disabled";
                        default:
                            return Convert.ToString(value);
                    }

                case ParamZones.Stimulator:
                    StimZone stimZone = (StimZone)index;
                    switch (stimZone)
                    {
                        #region module ids

                        case StimZone.ClockPeriod:
                            // Decimal division keeps the fraction exact, so 62,500,000 becomes
                            // 62.5.
                            return Convert.ToString((decimal)value / 1000000);
                        case StimZone.DacResolution:
                            // This uses the same one-million divisor, so 195,000 becomes 0.195,
                            // which GetParamUnit labels uV.
                            return Convert.ToString((decimal)value / 1000000);

                        #endregion module ids
                        // The remaining stimulator parameters print as stored. Impedance and
                        // series resistance get their units only from GetParamUnit.
                        case StimZone.AutoPowerDown:
                            return Convert.ToString(value);
                        case StimZone.ImpedanceResult:
                            return Convert.ToString(value);
                        case StimZone.SeriesResistance:
                            return Convert.ToString(value);
                        default:
                            return Convert.ToString(value);
                    }

                // Data-streamer values are the most varied: several are rescaled, many are 0/1
                // flags, and the audio filter frequency comes from the AudioLpfLookup table.
                case ParamZones.DataStreamer:
                    DStreamZone dStreamZone = (DStreamZone)index;
                    switch (dStreamZone)
                    {
                        case DStreamZone.AdcPeriod:

                            // The sampling period depends on NumberOfChannels, which must already
                            // hold the device's channel count. A 16-channel device multiplies the
                            // scaled value by 16, for example 3,125,000 / 1,000,000 = 3.125, and
                            // 3.125 × 16 = 50.
                            if (NumberOfChannels == 16)
                            {
                                return (Convert.ToString((Convert.ToDouble(value) / BToMb) * NumberOfChannels));
                            }
                            else
                            {
                                // Any other channel count uses this fixed factor instead of
                                // NumberOfChannels. For example, 3,000,000 gives 3 × 33.333… ≈
                                // 100. Because this is double arithmetic, the printed text may
                                // carry extra trailing digits.
                                double channelScale = 33.3333333333333333;
                                return (Convert.ToString((Convert.ToDouble(value) / BToMb) * channelScale));
                            }
                        case DStreamZone.AdcResolution:
                            // Divides by 1000 in decimal, so 195,000 shows as 195 under the "uV"
                            // unit from GetParamUnit.
                            return (Convert.ToString((decimal)value / 1000));
                        case DStreamZone.MonitorBufferBase:
                            return (Convert.ToString(value));
                        case DStreamZone.RefChannel:
                            // Any value at or past the channel count is shown as the ground
                            // reference. With NumberOfChannels 16, a value of 3 prints "3", and 16
                            // or 255 print "GND".
                            return (value < 0 || value >= NumberOfChannels) ? "GND" : Convert.ToString(value);
                        case DStreamZone.MonitorBusy:
                            return (Convert.ToString(value));
                        case DStreamZone.SettleCheck:
                            // As with RTKEnabled, only exactly 1 is "Enabled"; every other code,
                            // including 2, shows "Disabled".
                            return value == 1 ? "Enabled" : "Disabled";
                        case DStreamZone.LogFastResults:
                            return value == 1 ? "Enabled" : "Disabled";
                        case DStreamZone.SettleThresholdLow:
                            // The raw ADC code is first corrected by the offset, then scaled by
                            // the per-bit constant and divided by 1000 to match the "uV" unit.
                            // Both thresholds use this same formula, and because decimal is
                            // signed, codes below the offset print as negative numbers.
                            return (Convert.ToString(((decimal)value - OldFileConstants.AdcConversionOffset) * OldFileConstants.AdcNvPerBit / 1000));
                        case DStreamZone.SettleThresholdHigh:
                            return (Convert.ToString(((decimal)value - OldFileConstants.AdcConversionOffset) * OldFileConstants.AdcNvPerBit / 1000));
                        case DStreamZone.SettleTimerResolution:
                            return (Convert.ToString(value));
                        case DStreamZone.SettleTime:
                            return (Convert.ToString(value));
                        case DStreamZone.SettleCounter:
                            return (Convert.ToString(value));
                        case DStreamZone.MonitorAdcPeriod:
                            // Decimal division by one million, so 500,000,000 shows as 500 with
                            // the "us" unit.
                            return (Convert.ToString((decimal)value / PicoToMicro));

                        case DStreamZone.BwSel:
                            // Only the code 1 selects the 300 Hz corner; every other code, 0
                            // included, shows 1, labelled Hz by GetParamUnit.
                            return value == 1 ? "300" : "1";
                        case DStreamZone.AudioLpfFrequency:
                            // Uses row HwVersion - 1 and column value: revision 1 with code 2
                            // gives 20, and revision 2 with code 2 gives 40. HwVersion must be 1
                            // or 2 and value must be 0 to 3, otherwise the array access throws
                            // IndexOutOfRangeException.
                            return Convert.ToString(AudioLpfLookup[HwVersion - 1, value]);
                        case DStreamZone.AudioSamplingRateHz:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioPgaEnabled:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioPreampEnabled:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioPaHpf:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioPaGain:
                            return (Convert.ToString(value));
                        case DStreamZone.DcDcSyncOnForRecording:
                            // Like the other signed/enabled flags in this zone, only the code 1
                            // yields "true".
                            return (value == 1 ? "true" : "false");
                        case DStreamZone.NeuralDataSigned:
                            return (value == 1 ? "true" : "false");
                        case DStreamZone.NeuralDataBits:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioDataSigned:
                            return (value == 1 ? "true" : "false");
                        case DStreamZone.AudioDataBits:
                            return (Convert.ToString(value));
                        case DStreamZone.AudioGain:
                            return (Convert.ToString(value));
                        default:
                            return Convert.ToString(value);
                    }

                case ParamZones.Led:
                    LEDZone ledZone = (LEDZone)index;
                    switch (ledZone)
                    {
                        // LED on and off times print as stored; GetParamUnit adds the "ms" unit.
                        case LEDZone.OnTime:
                            return (Convert.ToString(value));
                        case LEDZone.OffTime:
                            return (Convert.ToString(value));
                        case LEDZone.LogEvents:
                            // Codes 0 and 1 are the named modes; every larger code, not just 2, is
                            // shown as logging every toggle.
                            if (value == 0)
                            {
                                return ("No Logging");
                            }
                            else if (value == 1)
                            {
                                return ("Log Only Manual Toggles");
                            }
                            else
                            {
                                return ("Log Every Toggle");
                            }
                        case LEDZone.Status:
                            // Codes 0 to 3 have names, and anything larger reads "Unknown status"
                            // instead of failing.
                            if (value == 0)
                            {
                                return "Off";
                            }
                            else if (value == 1)
                            {
                                return "On";
                            }
                            else if (value == 2)
                            {
                                return "Pulsed";
                            }
                            else if (value == 3)
                            {
                                return "Pulse on File Start";
                            }
                            else
                            {
                                return "Unknown status";
                            }
                        case LEDZone.IrOnTime:
                            return (Convert.ToString(value));
                        case LEDZone.IrOffTime:
                            return (Convert.ToString(value));
                        case LEDZone.IrLogEvents:
                            if (value == 0)
                            {
                                return ("No Logging");
                            }
                            else if (value == 1)
                            {
                                return ("Log Only Manual Toggles");
                            }
                            else
                            {
                                return ("Log Every Toggle");
                            }
                        // Unlike Status, IrStatus has no unknown branch, so every code of 2 or
                        // more shows "Pulsed".
                        case LEDZone.IrStatus:
                            if (value == 0)
                            {
                                return "Off";
                            }
                            else if (value == 1)
                            {
                                return "On";
                            }
                            else
                            {
                                return "Pulsed";
                            }
                        default:
                            return Convert.ToString(value);
                    }

                case ParamZones.Radio:
                    RFZONE radioZone = (RFZONE)index;
                    switch (radioZone)
                    {
                        // Every radio parameter, whether listed or not, is shown as plain decimal
                        // text, and GetParamUnit gives none of them a unit.
                        case RFZONE.ClockPeriod:
                            return (Convert.ToString(value));
                        case RFZONE.RssiMonitorOn:
                            return (Convert.ToString(value));
                        case RFZONE.PingPeriod:
                            return (Convert.ToString(value));
                        case RFZONE.PingOffset:
                            return (Convert.ToString(value));
                        case RFZONE.RxPeriod:
                            return (Convert.ToString(value));
                        case RFZONE.RxOnTime:
                            return (Convert.ToString(value));
                        case RFZONE.RssiResult:
                            return (Convert.ToString(value));
                        case RFZONE.ResponseDelay:
                            return (Convert.ToString(value));
                        case RFZONE.ResponseSkew:
                            return (Convert.ToString(value));
                        case RFZONE.BaseSerialNumber:
                            return (Convert.ToString(value));
                        default:
                            return Convert.ToString(value);

                    }


                // The file sizes are rescaled to MB or KB; pointers, counts and busy flags print
                // as stored decimals.
                case ParamZones.File:
                    FileZone fileZone = (FileZone)index;
                    switch (fileZone)
                    {
                        case FileZone.FlashFileSize:
                            // Decimal division by BToMb, so 256,000,000 bytes shows as 256 with
                            // the "MBytes" unit.
                            return (Convert.ToString(((decimal)value / BToMb)));
                        case FileZone.NumberOfFiles:
                            return (Convert.ToString((value)));
                        case FileZone.LastFileWritten:
                            return (Convert.ToString(value));
                        case FileZone.FileNameRoot:
                            // The four bytes of value become four characters in BitConverter's
                            // byte order, wrapped in double quotes. On a little-endian machine,
                            // 0x44434241 shows as "ABCD".
                            char[] charArray = ConvertUInt32ToCharArray(value);
                            return "\"" + Convert.ToString(charArray[0]) + Convert.ToString(charArray[1])
                                + Convert.ToString(charArray[2]) + Convert.ToString(charArray[3]) + "\"";
                        case FileZone.Reserved:
                            return (Convert.ToString(value));
                        case FileZone.NumberOfFilesToRecord:
                            return (Convert.ToString(value));
                        case FileZone.AdminFileSize:
                            // Divided by BToKb, so 512,000 bytes shows as 512 with the "KBytes"
                            // unit; free space is left in plain bytes.
                            return (Convert.ToString(((decimal)value / BToKb)));
                        case FileZone.AdminLocation:
                            return (Convert.ToString(value));
                        case FileZone.AdminFreeSpace:
                            return (Convert.ToString(value));
                        case FileZone.Password:
                            return (Convert.ToString(value));
                        case FileZone.BlocktablePtr:
                            return (Convert.ToString(value));
                        case FileZone.BlocktableSize:
                            return (Convert.ToString(value));
                        case FileZone.FlashDataPtr:
                            return (Convert.ToString(value));
                        case FileZone.NandWritePtr:
                            return (Convert.ToString(value));
                        case FileZone.NandReadPtr:
                            return (Convert.ToString(value));
                        case FileZone.NandWriteBufferSize:
                            return (Convert.ToString(value));
                        case FileZone.NandReadBufferSize:
                            return (Convert.ToString(value));
                        case FileZone.EraseBusy:
                            return (Convert.ToString(value));
                        case FileZone.FormatBusy:
                            return (Convert.ToString(value));
                        default:
                            return Convert.ToString(value);
                    }

                case ParamZones.MotionSensor:
                    MotionSensorZone msZone = (MotionSensorZone)index;
                    switch (msZone)
                    {
                        case MotionSensorZone.Enabled:
                            // Any nonzero value counts as enabled here, unlike the data-streamer
                            // flags that need exactly 1.
                            return (value == 0 ? "Disabled" : "Enabled");
                        case MotionSensorZone.Channel:
                            return (Convert.ToString(value));
                        case MotionSensorZone.BufferSize:
                            return (Convert.ToString(value));
                        case MotionSensorZone.MonitorAcquisition:
                            return (Convert.ToString(value));
                        case MotionSensorZone.GyroscopeRange:
                            // Codes 0 to 3 double the range from 250 up to 2000, which
                            // GetParamUnit labels deg/s. Any unknown code falls back to the
                            // smallest range, 250.
                            int degreeValue;
                            switch (value)
                            {
                                case 0x00:
                                    degreeValue = 250;
                                    break;
                                case 0x01:
                                    degreeValue = 500;
                                    break;
                                case 0x02:
                                    degreeValue = 1000;
                                    break;
                                case 0x03:
                                    degreeValue = 2000;
                                    break;
                                default:
                                    degreeValue = 250;
                                    break;
                            }

                            return degreeValue.ToString();
                        case MotionSensorZone.AccelerometerRange:
                            // Codes 0 to 3 pick 2, 4, 8 or 16, and unknown codes fall back to 2.
                            // Multiplying by the gravity constant gives the figure that
                            // GetParamUnit labels m/s^2.
                            int fs;
                            switch (value)
                            {
                                case 0x00:
                                    fs = 2;
                                    break;
                                case 0x01:
                                    fs = 4;
                                    break;
                                case 0x02:
                                    fs = 8;
                                    break;
                                case 0x03:
                                    fs = 16;
                                    break;
                                default:
                                    fs = 2;
                                    break;
                            }
                            return (fs * NewFileConstants.EventFile.MotionSensorConstants.Gravity).ToString();
                        default:
                            return Convert.ToString(value);
                    }

                case ParamZones.Channel:

                    // Index 0xFF stands for the whole channel map, which is built from
                    // channelList. Any other index is a single channel whose state is read from
                    // value.
                    String readableValue = "";
                    int counter = 0;
                    if (index == 0xFF)
                    {
                        // This branch needs channelList to be non-null with at least one entry. A
                        // null list throws at Length, and an empty list leaves the string empty,
                        // so Remove(-1) throws ArgumentOutOfRangeException.
                        for (int i = 0; i < channelList.Length; i++)
                        {
                            // Each entry is followed by one space, so {0, 1, 5} builds "0 1 5 "
                            // before the final space is trimmed to give "0 1 5".
                            readableValue += Convert.ToString(channelList[i]) + " ";
                            counter++;
                        }
                        readableValue = readableValue.Remove(readableValue.Length - 1); //remove extra ' ' at the end
                        return readableValue;
                    }
                    else if (index == (ushort)value)
                    {
                        // A single channel is enabled when the low 16 bits of value equal its
                        // index. Index 3 with value 3 gives "Enabled"; with value 4 it gives
                        // "Disabled".
                        return "Enabled";
                    }
                    else
                    {
                        return "Disabled";
                    }



                // Unrecognised zones fall back to plain decimal text, so an unknown zone code
                // still produces a value.
                default:
                    return Convert.ToString(value);

            }
        }

        /// <summary>
        /// Returns the four bytes of val as four ASCII characters in BitConverter's byte order,
        /// which follows the machine's endianness. The ASCII decoder turns bytes above 0x7F into
        /// '?', so the array always has exactly four entries, which is what the FileNameRoot case
        /// indexes.
        /// </summary>
        protected static char[] ConvertUInt32ToCharArray(uint val)
        {
            byte[] ba = BitConverter.GetBytes(val);
            return System.Text.Encoding.ASCII.GetString(ba).ToCharArray();
        }

        /*
         * The uint is converted into binary and and it is checked for whether
         * the bit at location pinId is a 1.
         * 
         * (uintValue & (1 << pinId)) != 0 returns true if the relevant bit is 1,
         * else it returns a false.
         * */
        internal bool BitwiseCheck(UInt32 uintValue, int pinId)
        {
            // pinId should lie in 0 to 31, because C# takes a 32-bit shift count modulo 32. For
            // pinId 31 the mask is a negative Int32; widening it to Int64 sign-extends only bits
            // above 31, which a uint value never sets, so the test still sees just bit 31. For
            // example, a value of 5 with pinId 2 gives true, and with pinId 1 gives false.
            Int32 searchPinIdBit = 1 << pinId;
            bool check = (((Int64)uintValue & searchPinIdBit) != 0);
            if (check)
            {
                //Bit is 1
                return true;
            }
            else
            {
                //Bit is 0
                return false;
            }
        }

        /// <summary>
        /// Builds one display line for a parameter. The delimiter is appended to ordinary entries
        /// so callers can separate lines, and channelList matters only for the channel-map
        /// parameter.
        /// </summary>
        protected string GetParamDisplay(char zone, char index, UInt32 value, String delimiter, int[] channelList = null)
        {
            String paramName;
            // The raw codes are compared before any enum lookup, so these two pairs never reach
            // GetParamName, GetReadableValue or GetParamUnit. The clock pair yields its bare label
            // with no value, unit or delimiter appended.
            if (zone == 0 && index == 4) // system  zone and clocks are synchronized 0, sanity check
                //special case for value display
                paramName = "Clocks synchronized";
            else if (zone == 2 && index == 43) //data streamer zone and audio source option index 43, special case for value display
            {
                string audioSource;
                // Maps codes 0 to 3 to a source name and anything else to "Unknown value". Each
                // text ends in "; " in place of the caller's delimiter, so value 3 gives "Audio
                // source = Both; ".
                switch (value)
                {
                    case 0:
                        audioSource = "Neither; ";
                        break;
                    case 1:
                        audioSource = "Internal; ";
                        break;
                    case 2:
                        audioSource = "External; ";
                        break;
                    case 3:
                        audioSource = "Both; ";
                        break;
                    default:
                        audioSource = "Unknown value; ";
                        break;
                }
                paramName = "Audio source = " + audioSource;
            }
            else
            {
                // Values are joined to units with no space, as in "Red-LED On Time = 500ms",
                // followed by the delimiter. Units that carry their own leading space, such as "
                // kHz", read "LPF frequency = 20 kHz".
                paramName = GetParamName(zone, index) + " = "
                    + GetReadableValue(zone, index, value, channelList) + GetParamUnit(zone, index) + delimiter;
            }
            return paramName;
        }

        /// <summary>
        /// Static lookup of the label for a zone and index, with no dependence on instance state.
        /// An unknown zone, or an unknown index inside a switched zone, produces "Unknown
        /// Parameter: Zone = z Index = i" with both codes shown as integers.
        /// </summary>
        protected static string GetParamName(char zone, char index)
        {
            ParamZones parameterZone = (ParamZones)zone;
            switch (parameterZone)
            {
                case ParamZones.System:

                    SystemZone systemzone = (SystemZone)index;
                    switch (systemzone)
                    {
                        case SystemZone.SanityCheck:
                            return "Logger type";
                        case SystemZone.SwVersion:
                            return "Firmware Version";
                        case SystemZone.ModuleId:
                            return "Serial Number";
                        case SystemZone.MsCount:
                            return "16KHz Counter";
                        case SystemZone.StoredTime:
                            return "Clock Synchronization Time";
                        case SystemZone.Date:
                            return "Date";
                        case SystemZone.MsReference:
                            return "16KHz Reference";
                        case SystemZone.BatResolution:
                            return "battery voltage resolution";
                        case SystemZone.TempResolution:
                            return "temperature resolution";
                        case SystemZone.ImpResolution:
                            return "impedance resolution";
                        case SystemZone.CurentTime:
                            return "Time";
                        case SystemZone.NumHardFaults:
                            return "Number of hard faults";
                        case SystemZone.SequenceNumber:
                            return "Sequence number";
                        case SystemZone.ShutdownVoltage:
                            return "Shutdown voltage in uV";
                        case SystemZone.RssiCalibrationConstant:
                            return "Radio strength calibration constant";
                        case SystemZone.RadioLoggerSleepTime:
                            return "Radio logger sleep time";
                        case SystemZone.RadioLoggerOnTime:
                            return "Radio logger on time";
                        case SystemZone.LowVdd:
                            return "Low voltage mode";
                        case SystemZone.FineTimingFrequency:
                            return "Fine timing frequency";
                        case SystemZone.ClockDiffConstDelay:
                            return "Clock difference constant delay";
                        case SystemZone.LoggerFrequencyTune:
                            return "Logger frequency tune";
                        case SystemZone.DoubleCoreClock:
                            return "Double core clock";
                        case SystemZone.VbatCalibration:
                            return "Battery voltage calibration";
                        case SystemZone.SelfTimedLoggingDownTime:
                            return "Self timed logging downtime";
                        case SystemZone.SelfTimedLoggingUpTime:
                            return "Self timed logging uptime";
                        case SystemZone.SelfTimedLogEnable:
                            return "Self timed log enabled";
                        case SystemZone.SelfTimedNumberOfCycles:
                            return "Self timed number of cycles";
                        case SystemZone.WriteSelfTimingToFlash:
                            return "Write self timing to flash";
                        case SystemZone.HwVersion:
                            return ""; //don't print or show this system parameter
                        case SystemZone.TransmissionDelay:
                            return "Transmission delay";
                        case SystemZone.RTKEnabled:
                            return "RTK enabled";
                        default:
                            // The codes are cast to int so the message shows numbers rather than
                            // the characters those codes would print as, for example "Zone = 3
                            // Index = 99".
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.Stimulator:
                    StimZone stimZone = (StimZone)index;
                    switch (stimZone)
                    {
                        case StimZone.ClockPeriod:
                            return "Stimulator Clock Period";
                        case StimZone.DacResolution:
                            return "DAC Resolution";
                        case StimZone.AutoPowerDown:
                            return "auto power down period";
                        case StimZone.ImpedanceResult:
                            return "Impedance";
                        case StimZone.SeriesResistance:
                            return "Stimulator series resistance";
                        case StimZone.ToneClockFrequency:
                            return "Tone clock frequency";
                        case StimZone.AbortToneSequence:
                            return "Abort tone sequence";
                        case StimZone.TrimStimulusSymmetry:
                            return "Trim stimulus symmetry";
                        case StimZone.ToneJitterMs:
                            return "Tone jitter ms";
                        case StimZone.ToneFrequency:
                            return "Tone frequency";
                        case StimZone.TonePeriod:
                            return "Tone period";
                        case StimZone.ToneOntime:
                            return "Tone on time";
                        case StimZone.ToneEnable:
                            return "Enable tone";
                        case StimZone.ToneLogTones:
                            return "Log tones";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.DataStreamer:
                    DStreamZone dStreamZone = (DStreamZone)index;
                    switch (dStreamZone)
                    {
                        case DStreamZone.AdcPeriod:
                            return "Sampling Period";
                        case DStreamZone.AdcResolution:
                            return "ADC Resolution";
                        case DStreamZone.MonitorBufferBase:
                            return "base address of monitor buffer";
                        case DStreamZone.RefChannel:
                            return "Reference Channel";
                        case DStreamZone.MonitorBusy:
                            return "monitor busy flag";
                        case DStreamZone.SettleCheck:
                            return "Fast Reset Checking";
                        case DStreamZone.LogFastResults:
                            return "Fast Reset Logging";
                        case DStreamZone.SettleThresholdLow:
                            return "Low Threshold for Fast Reset";
                        case DStreamZone.SettleThresholdHigh:
                            return "High Threshold for Fast Reset";
                        case DStreamZone.SettleTimerResolution:
                            return "fast reset timer resolution";
                        case DStreamZone.SettleTime:
                            return "Fast Reset Pulse Duration";
                        case DStreamZone.SettleCounter:
                            return "Fast Reset Count";
                        case DStreamZone.MonitorAdcPeriod:
                            return "Monitor ADC Period";
                        case DStreamZone.BwSel:
                            return "Low Cutoff Frequency";
                        case DStreamZone.RefToGnd:
                            return "Reference connection";
                        case DStreamZone.TetrodeMonitor:
                            return "Tetrode monitor";
                        case DStreamZone.HighPassFilter:
                            return "High pass filter";
                        case DStreamZone.LowPassFilter:
                            return "Low pass filter";
                        case DStreamZone.ReadDataSampleSize:
                            return "Sample size";
                        case DStreamZone.ReadDataSkipFactor:
                            return "Skip factor";
                        case DStreamZone.HeadstagesMask:
                            return "Head-stage mask";
                        case DStreamZone.ChannelsPerHeadstage:
                            return "Channels per head-stage";
                        case DStreamZone.MaxMonitorSamples:
                            return "Maximum monitor samples";
                        case DStreamZone.HsIndexForRw:
                            return "Head-stage for reference access";
                        case DStreamZone.ReferenceIndex:
                            return "Reference channel switched to index";
                        case DStreamZone.AudioEn:
                            return "Microphone active";
                        case DStreamZone.AudioChannel:
                            return "Channel Overwritten by Audio";
                        case DStreamZone.HeadstageType:
                            return "Headstage type";
                        case DStreamZone.NeuralConnector:
                            return "Neural connector options";
                        case DStreamZone.FlashChannelMap:
                            return "Channel map write to flash command";
                        case DStreamZone.Permission64Channels:
                            return "License for 32 channels";
                        case DStreamZone.DcDcSyncOn:
                            return "Power supply synchronized to CPU clock";
                        case DStreamZone.MaskChannelSubset:
                            return "Subset of usable channels";
                        case DStreamZone.NumDroppedBlocks:
                            return "Number of dropped blocks";
                        case DStreamZone.AudioF:
                            return "Audio lowpass cutoff in 10kHz multiples";
                        case DStreamZone.AudioHpfSel:
                            return "Audio highpass option";
                        case DStreamZone.AudioG:
                            return "Audio gain";
                        case DStreamZone.CmDownloadsReady:
                            // This index gets an empty label, so any display line built for it
                            // starts with " = ".
                            return "";
                        case DStreamZone.AudioDivAdcClock:
                            return "Sampling mode";
                        case DStreamZone.AudioPgaGain:
                            return "PGA Gain";
                        case DStreamZone.AudioFilterClockEnabled:
                            return "Active filter enabled";
                        case DStreamZone.AudioSamplingRateHz:
                            return "Audio Sampling rate";
                        case DStreamZone.AudioPgaEnabled:
                            return "PGA enabled";
                        case DStreamZone.AudioSource:
                            return " source";
                        case DStreamZone.AudioPreampEnabled:
                            return "Preamplifier enabled";
                        case DStreamZone.AudioLpfFrequency:
                            return "LPF frequency";
                        case DStreamZone.AudioPaHpf:
                            return "High frequency HPF";
                        case DStreamZone.AudioPaGain:
                            return "Preamplifier high gain";
                        case DStreamZone.DcDcSyncOnForRecording:
                            return "Dc to Dc synchronization while recording";
                        case DStreamZone.NeuralDataSigned:
                            return "Neural data signed";
                        case DStreamZone.NeuralDataBits:
                            return "Number of neural bits";
                        case DStreamZone.AudioDataSigned:
                            return "Audio data signed";
                        case DStreamZone.AudioDataBits:
                            return "Number of audio bits";
                        case DStreamZone.AudioGain:
                            return "Audio gain";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.Led:
                    LEDZone ledZone = (LEDZone)index;
                    switch (ledZone)
                    {
                        case LEDZone.OnTime:
                            return "Red-LED On Time";
                        case LEDZone.OffTime:
                            return "Red-LED Off Time";
                        case LEDZone.LogEvents:
                            return "Red-LED Event Logging";
                        case LEDZone.Status:
                            return "Red-LED Status";
                        case LEDZone.IrOnTime:
                            return "Green/IR-LED On Time";
                        case LEDZone.IrOffTime:
                            return "Green/IR-LED Off Time";
                        case LEDZone.IrLogEvents:
                            return "Green/IR-LED Event Logging";
                        case LEDZone.IrStatus:
                            return "Green/IR-LED Status";
                        case LEDZone.IndicatorStatus:
                            return "Indicator Status";
                        case LEDZone.TricolorStatus:
                            return "Tricolor status";
                        case LEDZone.Alt0Status:
                            return "Alt0 status";
                        case LEDZone.Alt1Status:
                            return "Alt1 status";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.Radio:
                    RFZONE radioZone = (RFZONE)index;
                    switch (radioZone)
                    {
                        case RFZONE.ClockPeriod:
                            return "timer resolution in ps";
                        case RFZONE.RssiMonitorOn:
                            return "signal strength monitor";
                        case RFZONE.PingPeriod:
                            return "ping period";
                        case RFZONE.PingOffset:
                            return "ping offset";
                        case RFZONE.RxPeriod:
                            return "receiver pulse period";
                        case RFZONE.RxOnTime:
                            return "receiver on time";
                        case RFZONE.RssiResult:
                            return "signal strength result";
                        case RFZONE.ResponseDelay:
                            return "response delay";
                        case RFZONE.ResponseSkew:
                            return "delay increment per serial number";
                        case RFZONE.BaseSerialNumber:
                            return "base serial number";
                        case RFZONE.TxPowerByte:
                            return "Radio transmitter power";
                        case RFZONE.RxDesensitize:
                            return "Low power radio receiver";
                        case RFZONE.StartupFrequency:
                            return "Startup frequency";
                        case RFZONE.RssiNow:
                            return "Current radio signal strength";
                        case RFZONE.BeepOnNoCommsEn:
                            return "Beep if no radio signals received";
                        case RFZONE.BeepOnNoCommsMs:
                            return "Radio signal beep timeout";
                        case RFZONE.FrequencyMin:
                            return "Minimum frequency";
                        case RFZONE.FrequencyMax:
                            return "Maximum frequency";
                        case RFZONE.TuneTemp:
                            return "Frequency adjustment integer";
                        case RFZONE.PulseEnable:
                            return "Enable pulse";
                        case RFZONE.FrequencyTuneDither:
                            return "Frequency adjustment decimal";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }

                case ParamZones.File:
                    FileZone fileZone = (FileZone)index;
                    switch (fileZone)
                    {
                        case FileZone.FlashFileSize:
                            return "Neural Data File Size";
                        case FileZone.NumberOfFiles:
                            return "Number of Neural Data Files";
                        case FileZone.LastFileWritten:
                            return "last flash file written";
                        case FileZone.FileNameRoot:
                            return "Flash File Root Name";
                        case FileZone.Reserved:
                            return "Not Used";
                        case FileZone.NumberOfFilesToRecord:
                            return "Number of Files to Record";
                        case FileZone.AdminFileSize:
                            return "Event Log File Size";
                        case FileZone.AdminLocation:
                            return "location in event log file";
                        case FileZone.AdminFreeSpace:
                            return "Event Log Free Space";
                        case FileZone.Password:
                            return "Password";
                        case FileZone.BlocktablePtr:
                            return "bad block table address";
                        case FileZone.BlocktableSize:
                            return "bad block table size";
                        case FileZone.FlashDataPtr:
                            return "on-chip flash data block address";
                        case FileZone.NandWritePtr:
                            return "address of flash write buffer";
                        case FileZone.NandReadPtr:
                            return "address of flash read buffer";
                        case FileZone.NandWriteBufferSize:
                            return "NAND write buffer size";
                        case FileZone.NandReadBufferSize:
                            return "NAND read buffer size";
                        case FileZone.EraseBusy:
                            return "erase busy flag";
                        case FileZone.FormatBusy:
                            return "format busy flag";
                        case FileZone.NumberOfBadBlocks:
                            return "Number of bad blocks";
                        case FileZone.SdCardPresent:
                            return "SD card present";
                        case FileZone.SdEventLogFlashPeriod:
                            return "Event log flash period";
                        case FileZone.DownloadBufferBase:
                            return "Download buffer base";
                        case FileZone.DownloadBufferSize:
                            return "Download buffer size";
                        case FileZone.MaximumNumberOfFiles:
                            return "Maximum number of files";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.MotionSensor:
                    MotionSensorZone msZone = (MotionSensorZone)index;
                    switch (msZone)
                    {
                        case MotionSensorZone.Enabled:
                            return "Motion Sensor Logging";
                        case MotionSensorZone.Channel:
                            return "Channel Overwritten by Motion Sensor";
                        case MotionSensorZone.BufferSize:
                            return "Motion Sensor Buffer Size";
                        case MotionSensorZone.MonitorAcquisition:
                            return "Motion Sensor Monitor Acquisition";
                        case MotionSensorZone.GyroscopeRange:
                            return "Gyroscope Range";
                        case MotionSensorZone.AccelerometerRange:
                            return "Accelerometer Range";
                        default:
                            return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
                    }
                case ParamZones.Channel:
                    // 0xFF is the same channel-map marker that GetReadableValue uses. Other
                    // indices are labelled by number, so index 5 gives "Channel 5".
                    if (index == 0xFF)
                    {
                        return "Channel Map";
                    }
                    else
                    {
                        return "Channel " + Convert.ToString((int)index);
                    }

                default:
                    return string.Format("Unknown Parameter: Zone = {0} Index = {1}", (int)zone, (int)index);
            }
        }

        /// <summary>
        /// Static unit suffix for each parameter, appended straight after the formatted value with
        /// no separator. The empty string is the result for every zone and index that has no unit.
        /// </summary>
        protected static string GetParamUnit(char zone, char index)
        {
            ParamZones parameterZone = (ParamZones)zone;
            switch (parameterZone)
            {
                case ParamZones.System:
                    SystemZone systemzone = (SystemZone)index;
                    switch (systemzone)
                    {
                        case SystemZone.SanityCheck:
                            return "";
                        case SystemZone.SwVersion:
                            return "";
                        case SystemZone.ModuleId:
                            return "";
                        case SystemZone.MsCount:
                            return "";
                        case SystemZone.StoredTime:
                            return "";
                        case SystemZone.Date:
                            return "";
                        case SystemZone.MsReference:
                            return "";
                        case SystemZone.BatResolution:
                        case SystemZone.ImpResolution:
                            // Battery and impedance resolutions share the nV unit, and
                            // GetReadableValue prints both values unscaled.
                            return "nV";
                        case SystemZone.TempResolution:
                            return "";
                        case SystemZone.CurentTime:
                            return "";
                        default:
                            return "";
                    }

                case ParamZones.Stimulator:
                    StimZone stimZone = (StimZone)index;
                    switch (stimZone)
                    {
                        case StimZone.ClockPeriod:
                            // The timer period, scaled by one million in GetReadableValue.
                            return "us";
                        case StimZone.DacResolution:
                            // Unit paired with the division by one million in GetReadableValue.
                            return "uV";
                        case StimZone.ImpedanceResult:
                            // Impedance and series resistance are printed as stored and only
                            // labelled here.
                            return "kOhms";
                        case StimZone.SeriesResistance:
                            return "Ohms";
                        default:
                            return "";
                    }

                case ParamZones.DataStreamer:
                    DStreamZone dStreamZone = (DStreamZone)index;
                    switch (dStreamZone)
                    {
                        case DStreamZone.AdcPeriod:
                        case DStreamZone.MonitorAdcPeriod:
                            // Goes with the scaled sampling periods calculated in GetReadableValue.
                            return "us";
                        case DStreamZone.AdcResolution:
                        case DStreamZone.SettleThresholdLow:
                        case DStreamZone.SettleThresholdHigh:
                        case DStreamZone.SettleTime:
                            // Four data-streamer parameters share the uV label. Of these, only
                            // AdcResolution and the two thresholds are rescaled in
                            // GetReadableValue.
                            return "uV";
                        case DStreamZone.SettleTimerResolution:
                            return "nV";

                        case DStreamZone.BwSel:
                        case DStreamZone.AudioSamplingRateHz:
                            return "Hz";

                        case DStreamZone.AudioLpfFrequency:
                            // The leading space keeps the kHz figure apart from the number, since
                            // units are otherwise appended with no separator.
                            return " kHz";
                        default:
                            return "";
                    }

                case ParamZones.Led:
                    LEDZone ledZone = (LEDZone)index;
                    switch (ledZone)
                    {
                        case LEDZone.OnTime:
                        case LEDZone.OffTime:
                        case LEDZone.IrOnTime:
                        case LEDZone.IrOffTime:
                            // Red and green/IR on and off times are printed as stored and carry a
                            // millisecond label.
                            return "ms";
                        case LEDZone.IrStatus:
                        default:
                            return "";
                    }

                case ParamZones.Radio:
                    RFZONE radioZone = (RFZONE)index;
                    switch (radioZone)
                    {
                        // No radio parameter has a unit, so any index returns empty.
                        default:
                            return "";
                    }

                case ParamZones.File:
                    FileZone fileZone = (FileZone)index;
                    switch (fileZone)
                    {
                        case FileZone.FlashFileSize:
                            // Pairs with the BToMb division in GetReadableValue; AdminFileSize
                            // below pairs with BToKb, and AdminFreeSpace stays in plain bytes.
                            return "MBytes";
                        case FileZone.NumberOfFiles:
                            return "";
                        case FileZone.LastFileWritten:
                            return "";
                        case FileZone.FileNameRoot:
                            return "";
                        case FileZone.Reserved:
                            return "";
                        case FileZone.NumberOfFilesToRecord:
                            return "";
                        case FileZone.AdminFileSize:
                            return "KBytes";
                        case FileZone.AdminLocation:
                            return "";
                        case FileZone.AdminFreeSpace:
                            return "Bytes";
                        case FileZone.Password:
                            return "";
                        case FileZone.BlocktablePtr:
                            return "";
                        case FileZone.BlocktableSize:
                            return "";
                        case FileZone.FlashDataPtr:
                            return "";
                        case FileZone.NandWritePtr:
                            return "";
                        case FileZone.NandReadPtr:
                            return "";
                        case FileZone.NandWriteBufferSize:
                            return "";
                        case FileZone.NandReadBufferSize:
                            return "";
                        case FileZone.EraseBusy:
                            return "";
                        case FileZone.FormatBusy:
                            return "";
                        default:
                            return "";
                    }
                case ParamZones.MotionSensor:
                    MotionSensorZone msZone = (MotionSensorZone)index;
                    switch (msZone)
                    {
                        case MotionSensorZone.GyroscopeRange:
                            // These units label the range values produced from GetReadableValue's
                            // code tables: 250 to 2000 deg/s, and a multiple of gravity in m/s^2.
                            return "deg/s";
                        case MotionSensorZone.AccelerometerRange:
                            return "m/s^2";
                        default:
                            return "";
                    }
                case ParamZones.Channel:
                    // Channel entries are states or space-separated lists, so they carry no unit.
                    return "";
                default:
                    return "";
            }
        }
        #endregion
    }
}
