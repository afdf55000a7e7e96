using System.ComponentModel;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// The available RF data rates.
    /// </summary>
    internal enum AvailableDataRates
    {
        /// <summary>
        /// NumDataRates is a count of the rates above, not a rate. Keep it last and equal to the
        /// number of real entries.
        /// </summary>
        VerySlowRate = 0,
        SlowRate = 1,
        MediumRate = 2,
        FastRate = 3,
        NumDataRates = 4
    }

    /// <summary>
    /// These are the devices available when converting files.
    /// </summary>
    internal enum DeviceIdConstant
    {
        /// <summary>
        /// Consecutive identifiers starting at 12345678, with 0 marking an unknown device.
        /// </summary>
        Bat = 12345678,
        Mouse = 12345679,
        Rat = 12345680,
        LpMouse = 12345681,
        NHStim = 12345682,
        AudioLog = 12345683,
        UnknownDevice = 0
    }

    /// <summary>
    /// Status codes returned while reading and writing files.
    /// </summary>
    internal enum ErrorStatus
    {
        /// <summary>
        /// Program returns these as process exit codes, so renumbering changes what calling scripts
        /// see. Canceled is -1. Ok must stay 0 because callers test for zero.
        /// </summary>
        Canceled = -1,
        Ok = 0,
        UnauthorizedFileAccess = 1,
        InputFileNotFound = 2,
        InvalidFileCollection = 3,
        FailedToWriteToCSV = 4,
        CorruptedSettingsFile = 5,
        ReferenceToUnloadedFile = 6,
        InvalidRecordRequest = 7,
        InvalidDelimiter = 8,
        IncorrectBufferSize = 9,
        InvalidDf1File = 10
    }

    /// <summary>
    /// The kind of file set being read.
    /// </summary>
    internal enum FileSetType
    {
        /// <summary>
        /// These numbers differ from FileType (NewFileFormat is 0 here, 2 there), so the two enums
        /// must not be cast into each other.
        /// </summary>
        NewFileFormat = 0,
        OldFileFormat = 1
    }

    /// <summary>
    /// The kind of file given on the command line.
    /// </summary>
    internal enum FileType
    {
        /// <summary>
        /// Invalid is 0, so an unset FileType reads as Invalid.
        /// </summary>
        Invalid = 0,
        OldFileEventLogFile = 1,
        NewFileFormat = 2,
        WriteToFile = 3
    }

    /// <summary>
    /// Represents the event record constants used when reading through the file.
    /// </summary>
    internal enum LogRecordFormats
    {
        /// <summary>
        /// Each value is the record type code stored in the file and must match it exactly. The
        /// Description text is the display name. PulseIRecord and DinStatusRecord share "Digital
        /// in", so the name alone does not identify the type.
        /// </summary>
        [Description("Error")] ErrorRecord = 0x45,
        [Description("System running")] AliveRecord = 0x41,
        [Description("Stimulus")] StimulusRecord = 0x53,
        [Description("PC-generated comment")] CommentRecord = 0x43,
        [Description("Continuation string")] ContinuationRecord = 0x44,
        [Description("GPS Timing Pulse")] GpsOnePpsRecord = 0x47,
        [Description("GPS Time String")] GpsTimeRecord = 0x67,
        [Description("Fast reset")] FastResetRecord = 0x52,
        [Description("File started")] NewFileRecord = 0x46,
        [Description("Green/IR-LED event")] IrLedRecord = 0x4B,
        [Description("Red-LED event")] LedRecord = 0x4C,
        [Description("Free text")] TextRecord = 0x54,
        [Description("Digital in")] PulseIRecord = 0x49,
        [Description("Digital out")] PulseORecord = 0x4F,
        [Description("IRIG-J2 sequence")] IrigRecord = 0x4A,
        [Description("Mode change")] ModeChangeRecord = 0x4D,
        [Description("Clocks synchronized")] SyncRecord = 0x59,
        [Description("Recording parameters")] RecordingParamsRecord = 0x4E,
        [Description("Parameter change")] ParamChangeRecord = 0x50,
        [Description("Digital in")] DinStatusRecord = 0x57,
        [Description("Automatic shutdown")] ShutdownRecord = 0x58,
        [Description("Startup")] StartupRecord = 0x5A,
        [Description("Tone generated")] BeepRecord = 0x42,
        [Description("Warning")] WarningRecord = 0x77,
        /// <summary>
        /// 1000 lies outside 0-255, so it cannot collide with a single-byte code read from a file.
        /// </summary>
        [Description("Unknown event type")] UnknownEventRecord = 1000
    }

    /// <summary>
    /// Represents the (FPGA) mode the logger is currently operating in.
    /// </summary>
    internal enum Modes
    {
        /// <summary>
        /// UndefinedMode is 0, the value of an unset Modes.
        /// </summary>
        UndefinedMode = 0,
        StartupMode = 1,
        FlightMode = 2,
        MonitorMode = 3,
        ReadbackMode = 4,
        PowersaveMode = 5
    }

    /// <summary>
    /// Not currently used
    /// </summary>
    internal enum EdgeTypes
    {
        FallingEdge = 0,
        RisingEdge = 1,
        TrainFirstEdge = 2
    }

    /// <summary>
    /// Different zones pertaining to LED parameters
    /// </summary>
    internal enum LEDZone
    {
        /// <summary>
        /// Zones 4-7 repeat 0-3 for the IR LED, each offset by 4.
        /// </summary>
        OnTime = 0,
        OffTime = 1,
        LogEvents = 2,
        Status = 3,
        IrOnTime = 4,
        IrOffTime = 5,
        IrLogEvents = 6,
        IrStatus = 7,
        IndicatorStatus = 8,
        TricolorStatus = 9,
        Alt0Status = 10,
        Alt1Status = 11
    }

    /// <summary>
    /// D Stream zones. Not currently in use.
    /// </summary>
    internal enum DStreamZone
    {
        /// <summary>
        /// Values are zone numbers, and the trailing comments give each parameter's width in bits.
        /// The numbering jumps from 52 to AudioGain at 56, leaving 53-55 undefined.
        /// </summary>
        AdcPeriod = 0, //10bit		 
        AdcResolution = 1, //5bit
        MonitorBufferBase = 2, //23bit
        RefChannel = 3, //10bit
        MonitorBusy = 4, //1bit
        SettleCheck = 5, //1bit
        LogFastResults = 6, //1bit
        SettleThresholdLow = 7, //23bit
        SettleThresholdHigh = 8, //23bit
        SettleTimerResolution = 9, //5bit
        SettleTime = 10, //16bit
        SettleCounter = 11, //24bit
        MonitorAdcPeriod = 12, //10bit
        BwSel = 13, //4bit
        RefToGnd = 14, //1bit
        TetrodeMonitor = 15, //1bit
        HighPassFilter = 16, //8 bit		 
        LowPassFilter = 17, //8 bit
        ReadDataSampleSize = 18, //5bit
        ReadDataSkipFactor = 19, //4bit
        HeadstagesMask = 20, //10bit
        ChannelsPerHeadstage = 21, //7bit
        MaxMonitorSamples = 22, //32bit
        HsIndexForRw = 23, //9bit
        ReferenceIndex = 24, //8bit
        AudioEn = 25, //1bit
        AudioChannel = 26, //10bit
        HeadstageType = 27, //3bit
        NeuralConnector = 28, //2bit
        FlashChannelMap = 29, //1bit
        Permission64Channels = 30, //1bit
        DcDcSyncOn = 31, //1bit
        MaskChannelSubset = 32, //1bit
        NumDroppedBlocks = 33, //24 bit         <---- audio zones below
        AudioF = 34, //10 bit
        AudioHpfSel = 35, //5 bit
        AudioG = 36, //14 bit
        CmDownloadsReady = 37, //2 bit
        AudioDivAdcClock = 38, //16 bit
        AudioPgaGain = 39, //2 bit
        AudioFilterClockEnabled = 40, // 1 bit
        AudioSamplingRateHz = 41, //16 bit
        AudioPgaEnabled = 42, // 1 bit
        AudioSource = 43, // 2 bit
        AudioPreampEnabled = 44, // 1 bit
        AudioLpfFrequency = 45, // 14 bit
        AudioPaHpf = 46, // 1 bit
        AudioPaGain = 47, // 2 bit
        DcDcSyncOnForRecording = 48, // 1 bit
        NeuralDataSigned = 49, // 1 bit
        NeuralDataBits = 50, // 5 bits    <--------- Neural data start file stuff

        AudioDataSigned = 51,// 1 bit
        AudioDataBits = 52,// 5 bits

        // There are a whole bunch of parameters used by audio that 
        // are combined into a single "gain" parameter (ZONE 37, existing parameter)
        // Thus, "gain" will use some of these parameters.
        // Specifically, the gain parameter "85004" is a combination of :
        //
        // (1) the source selection in the TDT chamber. This requires that the 
        //      audiomux be able to read a pin on the headstage to decide.

        // (2) the preamp stage at the headstage. We want to know whether the 
        //      preamp is being used or not. For this situation we can have just one
        //      "preamp" parameter as they won't use both bd/bmr simulateously as a
        //      source.
        //
        // (3) the gain on the prepamp in using BD (via the cap joystick). Two bits
        //      are required at 1v, 10v, 100v, and 1000v gain.
        //
        // (4) the gain on the BMR preamp. We won't use the lab-side preamp, so this
        //      requirement is only for the mouse-side preamp. Here we simply have a boolean
        //      value that is true when the mouse-side preamp is engage (i.e., we are recording
        //      audio instead of neural data)
        //
        // (5) the on-board gain available in the CODEC. 
        //      
        // CATEGORY				   VALUE		(on-board gain in dB)
        //
        // BD						  -25		(*4)
        //							  -12.5	(*2)
        //							   +0		(*1)
        //
        // ? AC						   +0		(*1)
        //							   +3		(*0.714)
        //														
        //
        // BMR						   +9 		(*2.82)                -3 is added to the gain, so 9 becomes 6
        //
        //
        // Algorithm for setting the gain
        // 
        // Go from low pass to high pass. For each stage, apply the maximum gain pssible without
        // going over the maximum allowed attenuation that the vendor mandates. I.e., first apply 0dB.
        // Then apply the mouse-side preamp parameters, then source parameters, and finally the CODEC.



        // With that setting the gain of the CODEC is set via the "gain" parameter
        // The mouse side preamplification (BMR) stage via the knob on the headstage
        // And finally the BD preamp via the combination of the joystick signal and preamp enabled.
        AudioGain = 56,

    }

    /// <summary>
    /// This represents all the different parameters that make up the board and the possible indexes.
    /// </summary>
    internal enum FileZone
    {
        /// <summary>
        /// Values are zone numbers, with each parameter's width in bits in the trailing comment.
        /// Zone 4 is Reserved.
        /// </summary>
        FlashFileSize = 0, //23bit
        NumberOfFiles = 1, //9bit
        LastFileWritten = 2, //9bit
        FileNameRoot = 3, //7bit
        Reserved = 4, //n/a
        NumberOfFilesToRecord = 5, //9bit
        AdminFileSize = 6, //23bit
        AdminLocation = 7, //23bit
        AdminFreeSpace = 8, //23bit
        Password = 9, //32bit
        BlocktablePtr = 10, //23bit
        BlocktableSize = 11, //5bit
        FlashDataPtr = 12, //23bit
        NandWritePtr = 13, //23bit
        NandReadPtr = 14, //23bit
        NandWriteBufferSize = 15, //5bit
        NandReadBufferSize = 16, //5bit
        EraseBusy = 17, //1bit
        FormatBusy = 18, //1bit
        NumberOfBadBlocks = 19, //23bit		  
        SdCardPresent = 20, //1bit
        SdEventLogFlashPeriod = 21, //6bit
        DownloadBufferBase = 22, //23bit
        DownloadBufferSize = 23, //23bit
        MaximumNumberOfFiles = 24, //9bit
    }
    /// <summary>
    /// Represents the different delimiters available when writing to CSV file.
    /// </summary>
    internal enum Delimiter
    {
        /// <summary>
        /// Comma is 0 and the default for WriteToCSVFile. CSVWriter also treats any value other
        /// than Tab as Comma.
        /// </summary>
        Comma,
        Tab
    }
    /// <summary>
    /// SystemDefined is 0, the value of an unset field.
    /// </summary>
    internal enum DecimalDelimiter
    {
        SystemDefined,
        Period
    }

    /// <summary>
    /// Describes the file format of the block file.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// The log file will be stored in a flat file
        /// </summary>
        FlatFileFormat = 0,
        /// <summary>
        /// The log file will be stored in a block file, with meta data stored in a block file header.
        /// </summary>
        BlockFileFormat
    }

    /// <summary>
    /// Describes information written to the starting parameters of a new file.
    /// </summary>
    internal enum FileEventTimeFlags
    {
        /// <summary>
        /// Default value for unset enum
        /// </summary>
        Empty = 0,
        /// <summary>
        /// Logger's file index. This reflects which file we're currently looking at on the logger drive.
        /// </summary>
        NewFileNumber,
        /// <summary>
        /// The number of acquisition channels being simultaneously recorded.
        /// </summary>
        NewFileNumberOfChannels,
        /// <summary>
        /// The period of the ADC (currently 2)
        /// </summary>
        SamplingPeriod,
        /// <summary>
        /// The ADC reference voltage set in the zone parameters (5820)
        /// </summary>
        ADCResolution,
        /// <summary>
        /// The high-pass filter knee, in units of kHz multiplied by 100 to avoid the use of floating point (ex. 30 hz is 0.3kHz or value of 30)
        /// </summary>
        NewFileHighPassFilter,
        /// <summary>
        /// The low-pass filter knee, in units of kHz multiplied by 100 to avoid the use of floating point (ex. 30 hz is 0.3kHz or value of 30)
        /// </summary>
        NewFileLowPassFilter,
        /// <summary>
        /// Indicates whether the neural data is in the form of signed or unsigned (TRUE - Signed)
        /// </summary>
        NewFileNeuralDataSigned,
        /// <summary>
        /// The number of bits of resolution in the neural data
        /// </summary>
        NewFileNumberOfNeuralBits,
        /// <summary>
        /// The audio sampling rate of the recording session
        /// </summary>
        NewFileAudioSamplingRate,
        /// <summary>
        /// Audio gain set for the recording session on CODEC
        /// </summary>
        NewFileAudioGain,
        /// <summary>
        /// Indicates whether the audio data is in the form of signed or unsigned (TRUE - Signed)
        /// </summary>
        NewFileAudioDataSigned,
        /// <summary>
        /// The number of bits of resolution in the audio data
        /// </summary>
        NewFileNumberOfAudioBits,
        /// <summary>
        /// The range that the accelerometer is set to
        /// </summary>
        AccelSaturation,
        /// <summary>
        /// The range that the gyroscope is set to.
        /// </summary>
        GyroSaturation

    }

    /// <summary>
    /// Values are implicit, 0 to 5 in declaration order, so inserting or reordering members changes
    /// them.
    /// </summary>
    internal enum MotionSensorZone
    {
        Enabled,
        Channel, 
        BufferSize, 
        MonitorAcquisition, 
        GyroscopeRange, 
        AccelerometerRange
    }
}
