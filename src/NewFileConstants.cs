using System.IO;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// Byte offsets and sizes for the block file header and the event records inside it. Each
    /// derived offset is the previous offset plus its size, so changing one size shifts every field
    /// after it.
    /// </summary>
    internal class NewFileConstants
    {
        /// <summary>
        /// The "ConstId" of the new file set
        /// </summary>
        internal const long ConstId = 1311862289879044335;
        /// <summary>
        /// The delimiter which specifies the start of the file
        /// </summary>
        internal const int ConstIdStartIndex = 0;
        /// <summary>
        /// Length in bytes of the constid parameter
        /// </summary>
        internal const int ConstIdNumBytes = 8;
        /// <summary>
        /// Location of the File Format parameter within a new file block header
        /// </summary>
        internal const int FileFormatStartIndex = 8;

        /// <summary>
        /// 2^24 = 16,777,216 bytes. Math.Pow is not a compile-time constant, so this is static
        /// readonly rather than const. The double result is exact for a power of two, so the cast
        /// loses nothing.
        /// </summary>
        internal static readonly uint BytesInFile = (uint)System.Math.Pow(2.0, 24.0);

        /// <summary>
        /// The number of bytes used to describe the file format parameter of a new file 
        /// </summary>
        internal const int FileFormatNumBytes = 4;
        /// <summary>
        /// Location of the block size parameter within a bock file's header
        /// </summary>
        internal const int BlockSizeStartIndex = 12;
        /// <summary>
        /// The length in bytes of the block size parameter
        /// </summary>
        internal const int BlockSizeNumBytes = 4;
        /// <summary>
        /// Location of the time stamp parameter within a block file's header
        /// </summary>
        internal const int TimeStampStartIndex = 16;
        /// <summary>
        /// Length in bytes of the time stamp parameter within the block file's header
        /// </summary>
        internal const int TimeStampNumBytes = 8;
        /// <summary>
        /// Location of the partition information parameter within the block file's header
        /// </summary>
        internal const int PartitionInformationStartIndex = 24;
        /// <summary>
        /// Number of bytes used to store the partition information (array) within the header of a new block file
        /// </summary>
        internal const int PartitionInformationNumBytes = 84;
        /// <summary>
        /// Total length of the block file's header
        /// </summary>
        internal const int SizeOfBlockHeader = 108;
        /// <summary>
        /// Each partition entry is three UInt32 values indexed by DataStruct, i.e. 12 bytes. The
        /// 84-byte partition area therefore holds 84 / 12 = 7 entries, and 24 + 84 = 108 matches
        /// SizeOfBlockHeader.
        /// </summary>
        internal const int SizeOfDataStructureAsUInt32 = 3;

        internal const int MsDivision = 16;
        /// <summary>
        /// 65536 bytes, i.e. 2^16.
        /// </summary>
        internal const int DefaultBlockSize = 65536;
        /// <summary>
        /// Positions of the three UInt32 values within one partition entry, counted in UInt32s
        /// rather than bytes.
        /// </summary>
        internal static class DataStruct
        {
            /// <summary>
            /// The index of the data type variable within the partition data structure
            /// </summary>
            internal const int DataTypeIndex = 0;
            /// <summary>
            /// The index of the partition start variable within the partition data structure 
            /// </summary>
            internal const int PartitionStart = 1;
            /// <summary>
            /// The index of the partition size variable within the partition data structure 
            /// </summary>
            internal const int PartitionSize = 2;
        }

        /// <summary>
        /// Data types within a block file
        /// </summary>
        internal enum DataType
        {
            /// <summary>
            /// No data
            /// </summary>
            NoData = 0,
            /// <summary>
            /// Event data
            /// </summary>
            EventData,
            /// <summary>
            /// Neural data
            /// </summary>
            NeuralData,
            /// <summary>
            /// Motion sensor data
            /// </summary>
            MotionSensor,
            /// <summary>
            /// Audio
            /// </summary>
            Audio,
            /// <summary>
            /// Neural feature extraction data
            /// </summary>
            NeuralFeatureExtraction,
            /// <summary>
            /// Local field potential (LFP) data
            /// </summary>
            LFP,
            /// <summary>
            /// Global positional system (GPS) data, including UTC timestamp, longitude, latitude and altitude
            /// </summary>
            GPS
        }

        public static class EventFile
        {
            public static class ModeChangeParameters
            {
                internal const int OldModeOffset = 0;
                /// <summary>
                /// Four consecutive one-byte fields: old mode at 0, old switch state at 1, new mode
                /// at 2, new switch state at 3.
                /// </summary>
                internal const int OldSwitchStateOffset = OldModeOffset + 1;
                internal const int NewModeOffset = OldSwitchStateOffset + 1;
                internal const int NewSwitchStateOffset = NewModeOffset + 1;
            }

            public static class MotionSensorConstants
            {
                internal const float Gravity = 9.8f;

            }
            public static class NewFile
            {
                internal const int DateOffset = 0;
                internal const int DateNumBytes = 4;
                internal const int FileNumberOffset = DateOffset + DateNumBytes;
                internal const int FileNumberNumBytes = 2;
                internal const int NumberOfChannelsOffset = FileNumberOffset + FileNumberNumBytes;
                internal const int NumberOfChannelsNumBytes = 2;
                /// <summary>
                /// Date occupies bytes 0-3, file number 4-5 and channel count 6-7, so the parameter
                /// list begins at byte 8.
                /// </summary>
                internal const int ParametersOffset = NumberOfChannelsOffset + NumberOfChannelsNumBytes;

                internal const int ZoneOffsetInParameter = 0;
                internal const int ZoneNumBytes = 1;
                internal const int IndexOffsetInParameter = ZoneOffsetInParameter + ZoneNumBytes;
                internal const int IndexNumBytes = 1;
                internal const int ValueOffsetInParameter = IndexOffsetInParameter + IndexNumBytes;
                internal const int ValueNumBytes = 4;
                /// <summary>
                /// Written as a literal, but must stay equal to ZoneNumBytes + IndexNumBytes +
                /// ValueNumBytes (1 + 1 + 4).
                /// </summary>
                internal const int SizeOfParameterInBytes = 6;
            }
            public static class EventHeader
            {

                /// <summary>
                /// The 4-byte start marker at 0 is followed by the 2-byte record size at 4, the
                /// descriptor byte at 6 and the time stamp at 8. Parameters begin at 16.
                /// </summary>
                internal const int ConstIdOffset = 0;
                internal const int ConstIdNumBytes = 4;

                internal const int EventStartConstId = 1499027801;

                internal const int EventRecordSizeOffset = 4;
                internal const int EventRecordSizeNumBytes = 2;

                internal const int DescriptorByteOffset = 6;
                internal const int TimeStampOffset = 8;
                internal const int EventParametersOffset = 16;

                internal const int TimeStampFactor = 16;

            }
            public static class ParameterChangeParams
            {
                /// <summary>
                /// New and old values take four bytes each, so zone and index are single bytes at 8
                /// and 9.
                /// </summary>
                internal const int NewValueOffset = 0;
                internal const int OldValueOffset = 4;
                internal const int ZoneOffset = 8;
                internal const int IndexOffset = 9;
            }

            public static class RecordingParameters
            {

                /// <summary>
                /// Same zone/index/value layout as a NewFile parameter, without the 6-byte total.
                /// </summary>
                internal const int ZoneOffset = 0;
                internal const int ZoneNumBytes = 1;
                internal const int IndexOffset = ZoneOffset + ZoneNumBytes;
                internal const int IndexNumBytes = 1;
                internal const int ValueOffset = IndexOffset + IndexNumBytes;
                internal const int ValueNumBytes = 4;
            }

            /// <summary>
            /// Eight 4-byte fields at offsets 0 to 28, so the startup parameters span 32 bytes.
            /// </summary>
            public static class StartupEventParameters
            {
                /// <summary>
                /// RF frequency (first 4 bytes, ie. 0-3)
                /// </summary>
                internal const int RfFrequencyOffset = 0;
                /// <summary>
                /// RF data rate / speed  (bytes 4-7)
                /// </summary>
                internal const int RfDatarateOffset = 4;
                /// <summary>
                /// Device type (for OS). Will be Mouse (aka DTYPE1) for mouse/bat. Will be Rat (DTYPE2) for rat.
                /// </summary>
                internal const int DeviceTypeOffset = 8;
                /// <summary>
                /// Hardware version. This is printed on the header of the device (and are probably single digits, like 1 or 2).
                /// </summary>
                internal const int HardwareVersionOffset = 12;
                /// <summary>
                /// HS type
                /// </summary>
                internal const int HeadStageOffset = 16;
                /// <summary>
                /// Software version of the OS
                /// </summary>
                internal const int SoftwareVersionOffset = 20;
                /// <summary>
                /// Module Id Offset
                /// </summary>
                internal const int ModuleIdOffset = 24;
                /// <summary>
                /// Last file written to
                /// </summary>
                internal const int LastFileWrittenOffset = 28;
            }
            public static class StimulusEventParameters
            {
                /// <summary>
                /// Four 2-byte fields followed by the single-byte mux and pulse count, ending at
                /// byte 10.
                /// </summary>
                internal const int PhaseWidthOffset = 0;
                internal const int PulsePeriodOffset = 2;
                internal const int AmpAOffset = 4;
                internal const int AmpBOffset = 6;
                internal const int MuxByteOffset = 8;
                internal const int PulseCountOffset = 9;

            }
        }
    }
}
