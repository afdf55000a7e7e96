using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Event_File_Reader_7_2
{
    /// <summary>
    /// Class handling the file inputs from the different formats and either decoding them or producing meaningful error or help messages.
    /// </summary>
    abstract class FileCollection
    {
        /// <summary>
        /// Loads the files as necessary.
        /// </summary>
        internal abstract int SetUpFileCollection(string[] args, ProgramRunType programRunType);

        public string WriteToFile
        {
            get;
            protected set;
        }

        public FileSetType FileSetType { get; protected set; }
        public Delimiter Delimiter { get; protected set; }
        public string[] EventLogFiles { get; protected set; }

        #region Support functions
        /// <summary>
        /// Case-insensitive: ".nle" and ".NLE" both match.
        /// </summary>
        internal static FileType GetFileTypeByExtension(string extension)
        {
            if (extension.Equals(".NLE", StringComparison.InvariantCultureIgnoreCase))
            {
                return FileType.OldFileEventLogFile;
            }
            if (extension.Equals(".DF1", StringComparison.InvariantCultureIgnoreCase))
            {
                return FileType.NewFileFormat;
            }
            if (extension.Equals(".CSV", StringComparison.InvariantCultureIgnoreCase))
            {
                return FileType.WriteToFile;
            }
            return FileType.Invalid;
        }

        /// <summary>
        /// Requires exactly one '.' in the name, so "a.b.DF1" and names without an extension both
        /// fail.
        /// </summary>
        protected static bool DoesFileContainExtension(string fileName)
        {
            string[] properName = fileName.Split('.');
            if (properName.Length != 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only event log inputs (.NLE or .DF1) are accepted; .CSV is an output type and is
        /// rejected here.
        /// </summary>
        internal static ErrorStatus CheckValidReadFile(string fullFileName)
        {
            string lclFileName = Path.GetFileName(fullFileName);
            //check the proper file name
            if (!DoesFileContainExtension(lclFileName))
            {
                return ErrorStatus.InvalidFileCollection;
            }
            FileType fileExtension = GetFileTypeByExtension(Path.GetExtension(lclFileName));
            if (fileExtension == FileType.OldFileEventLogFile || fileExtension == FileType.NewFileFormat)
            {
                return ErrorStatus.Ok;
            }
            return ErrorStatus.InvalidFileCollection;
        }
        /// <summary>
        /// Anything other than "tab" in any case falls back to comma.
        /// </summary>
        protected static Delimiter SetDelimiter(string delimString)
        {
            Delimiter delim = Delimiter.Comma;
            if (delimString.Equals("tab", System.StringComparison.InvariantCultureIgnoreCase))
            {
                delim = Delimiter.Tab;
            }
            return delim;
        }
        #endregion

    }

    class OldFileCollection : FileCollection
    {
        /// <summary>
        /// Arguments: event file, optional .CSV output, optional "tab". In Dll mode only the single
        /// event file is allowed. No arguments counts as Ok with nothing loaded.
        /// </summary>
        internal override int SetUpFileCollection(string[] args, ProgramRunType programRunType)
        {
            int argsLength = args.Length;
            if (argsLength == 0)
            {
                return (int)ErrorStatus.Ok;
            }
            if (argsLength > 3)
            {
                return (int)ErrorStatus.InvalidFileCollection;
            }
            string lclString = args[0];
            if (FileCollection.GetFileTypeByExtension(Path.GetExtension(lclString)) != FileType.OldFileEventLogFile)
            {
                return (int)ErrorStatus.InvalidFileCollection;
            }
            // EventLogFiles has exactly one slot, set by the constructor.
            this.EventLogFiles[0] = lclString;
            if (argsLength > 1)
            {
                if (programRunType.Equals(ProgramRunType.Dll))
                {
                    return (int)ErrorStatus.InvalidFileCollection;
                }
                lclString = args[1];
                if (FileCollection.GetFileTypeByExtension(Path.GetExtension(lclString)) != FileType.WriteToFile)
                {
                    return (int)ErrorStatus.InvalidFileCollection;
                }
                this.WriteToFile = lclString;
            }

            if (argsLength > 2)
            {
                // Any option other than "tab" leaves Delimiter at its default, Comma.
                if (args[2].Equals("tab", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Delimiter = Delimiter.Tab;
                }
            }
            return (int)ErrorStatus.Ok;
        }


        public OldFileCollection()
        {
            EventLogFiles = new string[1];
        }
    }

    class NewFileCollection : FileCollection
    {
        #region Setup
        /// <summary>
        /// Function to setup the storage, get options ready and set up what is to be written to file etc.
        /// </summary>
        /// <param name="args"></param>
        internal override int SetUpFileCollection(string[] args, ProgramRunType programRunType)
        {
            // Arguments: a run of .DF1 files, then optionally a .CSV output and, only after it, a
            // delimiter option. Files whose names contain "Event" are moved to the front of
            // FilesToRead.
            this.Delimiter = Delimiter.Comma;
            this.FilesToRead = new List<string>(args.Length);
            WriteToFile = null;
            ErrorStatus lclStatus = ErrorStatus.Ok;

            // In Dll mode every argument must be .DF1, so no output file or option is accepted.
            if (programRunType.Equals(ProgramRunType.Dll))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (GetFileTypeByExtension(Path.GetExtension(args[i])) != FileType.NewFileFormat)
                    {
                        return (int)ErrorStatus.InvalidFileCollection;
                    }
                }
            }
            // No arguments counts as Ok with nothing loaded, as in the old-format collection.
            if (args.Length == 0)
            {
                return (int)lclStatus;
            }
            if (args.Length < 3)//assume that any argument lists smaller than 3 are valid combinations for this program
            {
                string lclString = args[0];
                FileType ftFile1 = GetFileTypeByExtension(Path.GetExtension(lclString));
                if (ftFile1 == FileType.NewFileFormat)
                {
                    FilesToRead.Add(lclString);
                }
                else
                {
                    return (int)ErrorStatus.InvalidFileCollection;
                }
                if (args.Length == 1)
                {
                    return (int)lclStatus;
                }
                string lclString2 = args[1];
                FileType ftFile2 = GetFileTypeByExtension(Path.GetExtension(lclString2));
                if (ftFile2 == FileType.NewFileFormat)
                {
                    FilesToRead.Add(lclString2);
                }
                else if (ftFile2 == FileType.WriteToFile)
                {
                    WriteToFile = lclString2;
                }
                else
                {
                    return (int)ErrorStatus.InvalidFileCollection;
                }
            }

            else
            {
                //deal with the second last argument that is either a .df1 or writetofile file
                lclStatus = ParseSecondLastArgument(args);
                if (lclStatus != ErrorStatus.Ok)
                {
                    return (int)lclStatus;
                }

                //deal with the last argument that is either a .df1 or an options field
                lclStatus = ParseFinalArgument(args);
                if (lclStatus != ErrorStatus.Ok)
                {
                    return (int)lclStatus;
                }


                //then, loop through the rest of the arguments and store the df1 files
                for (int i = 0; i < args.Length - 2; i++)//exclude the last two cases that have already been checked
                {
                    if (GetFileTypeByExtension(Path.GetExtension(args[i])) == FileType.NewFileFormat)
                    {
                        FilesToRead.Add(args[i]);
                    }
                    else
                    {
                        return (int)ErrorStatus.InvalidDf1File;
                    }
                }
            }

            // Matching "Event" anywhere in the full path, case-insensitively, so a folder name
            // containing it would select every file.
            this.EventLogFiles = FilesToRead.FindAll(x => x.IndexOf("Event", StringComparison.InvariantCultureIgnoreCase) >= 0).ToArray();
            //Delete all of the Event files from the FileListNames
            for (int i = 0; i < EventLogFiles.Length; i++)
            {
                FilesToRead.RemoveAt(FilesToRead.FindIndex(x => x.Equals(EventLogFiles[i], StringComparison.InvariantCultureIgnoreCase)));
            }
            // Event logs alone leave no data files to check.
            if (FilesToRead.Count > 0)
            {
                //check the first 4 letters of each element of the list
                lclStatus = CheckFilesPrefix();

                // The numbering is checked only when the prefix check passed, which also ensures
                // every name is long enough for it.
                if (lclStatus == ErrorStatus.Ok)
                {
                    lclStatus = CheckFileNumbering();
                }
            }


            //sort the list and put it in the original order
            FilesToRead.Sort();
            // Event files go first, in argument order, ahead of the sorted data files.
            FilesToRead.InsertRange(0, EventLogFiles);

            for (int i = 0; i < FilesToRead.Count; i++)
            {
                // Existence is checked only after all name checks, so a badly named set reports a
                // name error first.
                if (!File.Exists(FilesToRead[i]))
                {
                    return (int)ErrorStatus.InvalidDf1File;
                }
            }
            return (int)lclStatus;
        }

        #region Constructor
        public NewFileCollection()
        {

        }
        #endregion

        public List<string> FilesToRead
        {
            get;
            protected set;
        }
        #endregion

        #region File parsing functions
        /// <summary>
        /// Second-to-last argument: either another .DF1 or the .CSV output; anything else is
        /// invalid.
        /// </summary>
        protected ErrorStatus ParseSecondLastArgument(string[] args)
        {
            WriteToFile = null;
            FileType ft;
            string lclString = args[args.Length - 2];
            if (!DoesFileContainExtension(lclString))
            {
                return ErrorStatus.InvalidFileCollection;
            }
            ft = GetFileTypeByExtension(Path.GetExtension(lclString));
            switch (ft)
            {
                case FileType.NewFileFormat:
                    FilesToRead.Add(lclString);
                    break;
                case FileType.WriteToFile:
                    WriteToFile = lclString;
                    break;
                case FileType.Invalid:
                default:
                    return ErrorStatus.InvalidFileCollection;
            }
            return ErrorStatus.Ok;
        }

        /// <summary>
        /// Checks if each file's first four chars are the same (hence that the list of files usuefd as input robustly represents a recording.
        /// </summary>
        private ErrorStatus CheckFilesPrefix()
        {
            // Base names must be exactly 8 characters before the first '.'; the first 4 are a
            // shared recording prefix.
            string tmpName = Path.GetFileName(FilesToRead[0]);
            // A file name shorter than 4 characters throws here instead of returning an error.
            string zeroPrefix = tmpName.Substring(0, 4);
            for (int i = 0; i < FilesToRead.Count; i++)
            {
                tmpName = Path.GetFileName(FilesToRead[i]);
                if (tmpName.Split('.')[0].Length != 8)
                {
                    return ErrorStatus.InvalidFileCollection;
                }

                if (!tmpName.Substring(0, 4).Equals(zeroPrefix))
                {
                    return ErrorStatus.InvalidFileCollection;
                }
            }
            return ErrorStatus.Ok;
        }
        /// <summary>
        /// This function checks that the list of files that have been entered in the command line are in order
        /// For example, if it goes f1, f2, f3 ... fn then nothing is changed
        /// However, if it goes f1 f3 f2 fn then this function will re-order the file list
        /// </summary>
        private ErrorStatus CheckFileNumbering()
        {
            // Sorting is ordinal on the full path, and the numbers must then be consecutive: 0001,
            // 0002, 0003 pass, while a gap such as 0001, 0003 fails.
            FilesToRead.Sort();//make sure that the files are in order
            int returnVal;
            // Characters 4 to 7 of the file name are the sequence number.
            if (!int.TryParse(Path.GetFileName(FilesToRead[0]).Substring(4, 4), out int val))
            {
                return ErrorStatus.InvalidFileCollection;
            }
            for (int i = 1; i < FilesToRead.Count; i++)
            {
                if (!int.TryParse(Path.GetFileName(FilesToRead[i]).Substring(4, 4), out returnVal))
                {
                    return ErrorStatus.InvalidFileCollection;
                }
                if (returnVal != val + 1)
                {
                    return ErrorStatus.InvalidFileCollection;
                }
                val = returnVal;
            }
            return ErrorStatus.Ok;
        }

        /// <summary>
        /// Extracts the last argument and deals with it as appropriate (i.e. to get its information)
        /// </summary>
        /// <param name="args"></param>
        /// <returns>Returns an error status as is appropriate</returns>
        protected ErrorStatus ParseFinalArgument(string[] args)
        {
            string lclString = args[args.Length - 1];
            //deal with case where sencond last argument is NOT a write to file
            if (WriteToFile == null)
            {
                if (!DoesFileContainExtension(lclString))
                {
                    return ErrorStatus.InvalidFileCollection;
                }
                switch (GetFileTypeByExtension(Path.GetExtension(lclString)))//it is not a write-to-file argument but given we are here is must be either an option or a .df1 file
                {
                    case FileType.NewFileFormat:
                        FilesToRead.Add(lclString);
                        break;

                    case FileType.WriteToFile:
                        WriteToFile = lclString;
                        break;


                    case FileType.Invalid:
                    default:
                        return ErrorStatus.InvalidFileCollection;
                }
            }
            //here, writetofile is not null, so final argument is strictly an option
            else
            {
                if (DoesFileContainExtension(lclString))    //option does not have a '.'
                {
                    return ErrorStatus.InvalidFileCollection;
                }
                Delimiter = SetDelimiter(lclString);
            }
            return ErrorStatus.Ok;
        }
        #endregion

        /// <summary>
        /// Keeps only the last file whose path contains "Event" as the event log; others are
        /// dropped from FilesToRead.
        /// </summary>
        void ExtractEventLogFromFiles()
        {
            List<string> FileList = new List<string>(FilesToRead.Count);
            this.EventLogFiles = new string[1];
            for (int i = 0; i < FilesToRead.Count; i++)
            {
                if (FilesToRead[i].IndexOf("Event", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    EventLogFiles[0] = FilesToRead[i];
                    continue;
                }
                FileList.Add(FilesToRead[i]);
            }
            FilesToRead = FileList;
        }
    }
}
