using System;

namespace Event_File_Reader_7_2
{
    public static class OldFileConstants
    {
        public const int LineSizeChars = 4;
        public const int BytesPerChar = 2;
        /// <summary>
        /// A line is 4 UTF-16 chars of 2 bytes each, so 8 bytes; record payload sizes below are
        /// counted in these lines.
        /// </summary>
        public const int LineSizeBytes = LineSizeChars * BytesPerChar;
        public const int PredefinedEof = 0;
        public const int MaxHeaderElements = 500;
        public const uint HeaderDelimiter = 0xf5ffffff;
        public const byte UnusedByte = 0xff;
        public const UInt16 UnusedWord = 0xffff;
        public const int ZoneIndexBytes = 2;
        public const int ParamBytes = 4;
        /// <summary>
        /// Each header element is a 2-byte zone index followed by a 4-byte parameter value, 6 bytes
        /// in all.
        /// </summary>
        public const int HeaderElementSize = ZoneIndexBytes + ParamBytes;
        /// <summary>
        /// Same 6-byte layout as a header element; the two values must stay equal.
        /// </summary>
        public const int ParamSize = ZoneIndexBytes + ParamBytes;
        public const int ParamDisplayPerLine = 4;
        public const int ErrorRecordPayloadLines = 0; //              (Placed on it's own line)
        public const int AliveRecordPayloadLines = 0; //              (Placed on it's own line)
        /// <summary>
        /// Records with zero payload lines sit alone on their header line; the others are followed
        /// by the stated number of lines.
        /// </summary>
        public const int StimulusRecordPayloadLines = 1; //           (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int FastResetRecordPayloadLines = 0; //          (Placed on it's own line)
        public const int NewFileRecordPayloadLines = 0; //            (Placed on it's own line)
        public const int LedRecordPayloadLines = 0; //                (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int IrLedRecordPayloadLines = 0; //              (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int PulseIRecordPayloadLines = 2;
        public const int PulseORecordPayloadLines = 2;
        public const int IrigRecordPayloadLines = 2; //               (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int ModeChangeRecordPayloadLines = 1; //         (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int SyncRecordPayloadLines = 0; //               (Placed on it's own line)
        /// <summary>
        /// Default recording parameters take 21 payload lines, the longest fixed payload listed
        /// here.
        /// </summary>
        public const int DefaultRecordingParamsRecordPayloadLines = 21;
        public const int ParamChangeRecordPayloadLines = 1; //        (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int DinStatusRecordPayloadLines = 4;
        public const int ShutdownRecordPayloadLines = 0; //           (Placed on it's own line)
        public const int GpsOnePpsRecordPayloadLines = 2;
        public const int GpsTimeRecordPayloadLines = 3;
        public const int StartupRecordPayloadLines = 1; //            (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int BeepRecordPayloadLines = 1; //               (Should never be upgraded to more than one line, due to reporting inconsistencies)
        public const int WarningRecordPayloadLines = 0; //            (Placed on it's own line)
        public const char ChannelListIndicator = (char)0xff;
        public const int MaxRogueZeroes = 512;
        public const int AdcNvPerBit = 3300;
        /// <summary>
        /// Raw ADC readings are centred by subtracting 2048, so a reading of 2048 maps to zero
        /// before scaling by AdcNvPerBit.
        /// </summary>
        public const int AdcConversionOffset = 2048;
        /// <summary>
        /// The time field starts at character 4 of the GPS string and is 10 characters long.
        /// </summary>
        public const int GpsStringTimePosition = 4;
        public const int GpsStringTimeLength = 10;
        public const int DefaultNumberOfChannels = 16;
        public const uint FineTimingMarker = 0xffffffff;
        public const UInt32 MsPerDay = 86400000;
        /// <summary>
        /// 86,400,000 ms times 16 gives 1,382,400,000 sixteenths of a millisecond per day, which
        /// still fits in a UInt32.
        /// </summary>
        public const UInt32 Ms16PerDay = MsPerDay * 16;
        public const UInt32 TimeBugCoverUpNumber = 2912567296;
        public const UInt64 RealTimeBaseFreqMHz = 600;
        /// <summary>
        /// At 600 MHz a millisecond holds 600 * 1000 = 600,000 fine timing ticks.
        /// </summary>
        public const UInt64 FineTimeTicksPerMs = RealTimeBaseFreqMHz * 1000;
        public const int MaxPayloadBytes = 1000;
        /// <summary>
        /// A file holds at most 2,097,100 lines, or about 16.8 million bytes at 8 bytes per line.
        /// </summary>
        public const int FileTotalLines = 2097100;
        public const byte EventSeparatorByte = 0x1d;
    }

    /// <summary>
    /// Zone numbers follow declaration order from 0, so reordering members changes how stored zone
    /// indexes are read.
    /// </summary>
    internal enum ParamZones
    {
        System,
        Stimulator,
        DataStreamer,
        Led,
        Radio,
        File,
        MotionSensor,
        Channel
    }
    internal enum ProgramRunType
    {
        GUI,
        CommandLine,
        Dll
    }

    /// <summary>
    /// Declaration order gives each radio parameter its number, so new members belong only at the
    /// end.
    /// </summary>
    internal enum RFZONE
    {
        ClockPeriod,
        RssiMonitorOn,
        PingPeriod,
        PingOffset,
        RxPeriod,
        RxOnTime,
        RssiResult,
        ResponseDelay,
        ResponseSkew,
        BaseSerialNumber,
        TxPowerByte,
        RxDesensitize,
        StartupFrequency,
        RssiNow,
        BeepOnNoCommsEn,
        BeepOnNoCommsMs,
        DefaultBitRate,
        FrequencyMin,
        FrequencyMax,
        TuneTemp,
        PulseEnable,
        FrequencyTuneDither,
    }

    internal enum RecordingFaultTypes
    {
        FaultDmaStalled,
        FaultSdCardTooSlow,
        FaultDmaMisaligned,
        FaultMotStalled,
    }

    internal enum RiseFallStatus
    {
        Both,
        None,
        Rise,
        Fall,
    }

    /// <summary>
    /// Stimulator parameter numbers come from declaration order, starting at 0.
    /// </summary>
    internal enum StimZone
    {
        ClockPeriod,
        DacResolution,
        AutoPowerDown,
        ImpedanceResult,
        SeriesResistance,
        ToneClockFrequency,
        AbortToneSequence,
        TrimStimulusSymmetry,
        ToneJitterMs,
        ToneFrequency,
        TonePeriod,
        ToneOntime,
        ToneEnable,
        ToneLogTones,
    }

    internal enum SwitchBits
    {
        Stimulator,
        FlashStreamer,
        Led,
    }

    /// <summary>
    /// Members count up from 0 to 29 for TransmissionDelay; RTKEnabled is pinned to 36, leaving 30
    /// to 35 unnamed.
    /// </summary>
    internal enum SystemZone
    {
        SanityCheck,
        SwVersion,
        ModuleId,
        MsCount,
        StoredTime,
        Date,
        MsReference,
        BatResolution,
        TempResolution,
        ImpResolution,
        CurentTime,
        NumHardFaults,
        SequenceNumber,
        ShutdownVoltage,
        RssiCalibrationConstant,
        RadioLoggerSleepTime,
        RadioLoggerOnTime,
        LowVdd,
        FineTimingFrequency,
        ClockDiffConstDelay,
        LoggerFrequencyTune,
        DoubleCoreClock,
        VbatCalibration,
        SelfTimedLoggingDownTime,
        SelfTimedLoggingUpTime,
        SelfTimedLogEnable,
        SelfTimedNumberOfCycles,
        WriteSelfTimingToFlash,
        HwVersion,
        TransmissionDelay,
        /// <summary>
        /// Explicit value so inserting members above does not shift it; later members would
        /// continue from 37.
        /// </summary>
        RTKEnabled = 36,
    }
}
