/*
 * Runs the reader as a window when no arguments are given, otherwise as a console tool that
 * returns an error code, 0 on success. The first argument's extension picks an old- or new-format
 * collection, which is set up from all arguments and then either opened in Form1 or passed to
 * ProcessFiles. ProcessFiles extracts events into the object GetInstance returns, loads the
 * settings file and hands both to CSVWriter, asking on the console before creating settings or
 * overwriting output. A declined prompt also returns 0.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace Event_File_Reader_7_2
{
    public static class Program
    {
        /// <summary>
        /// Form1 gets only this name, while ProcessFiles joins it to Application.StartupPath, so
        /// the console run looks in the program's folder rather than the current directory.
        /// </summary>
        private const string settingsFileName = "Settings.ini";

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment, and the attribute
        /// only takes effect on the entry method.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // Both calls must come before any form is created; SetCompatibleTextRenderingDefault
            // throws InvalidOperationException once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            int numberOfInputArguments = args.Length;
            int errorCode = 0;

            if (numberOfInputArguments < 1)//There is no commandline input arguments to read, so start main form.
            {
                Application.Run(new Form1(settingsFileName));
            }
            else//Command line version of code
            {
                // Only args[0] is checked here; the whole args array goes to SetUpFileCollection
                // below.
                errorCode = (int)FileCollection.CheckValidReadFile(args[0]);
                if (errorCode != 0)
                {
                    Console.WriteLine("Error: The file you wish to view does not have a valid extension (.NLE or .DF1)");
                    return errorCode;
                }

                // The extension alone picks the collection kind; FileType.WriteToFile and
                // FileType.Invalid both reach the default case.
                FileType fileType = FileCollection.GetFileTypeByExtension(Path.GetExtension(args[0]));
                FileCollection fileCollection;

                switch (fileType)
                {
                    case FileType.OldFileEventLogFile:
                        fileCollection = new OldFileCollection();
                        errorCode = (int)fileCollection.SetUpFileCollection(args, ProgramRunType.CommandLine);

                        if (errorCode != 0)//Issue with the file collection. Error message will already be written to console by function.
                            return errorCode;

                        // For old-format logs the argument count decides: a single path opens the
                        // window, while any extra argument leads to ProcessFiles, which writes
                        // nothing and returns 0 if WriteToFile stayed null.
                        if (numberOfInputArguments == 1)//Run application but open with files ready to read in.
                        {
                            Application.Run(new Form1(settingsFileName, fileCollection.EventLogFiles, fileCollection));
                        }
                        else //Otherwise begin loading the file and extracting events etc.
                        {
                            errorCode = ProcessFiles(fileCollection);
                        }
                        break;
                    case FileType.NewFileFormat:
                        fileCollection = new NewFileCollection();
                        errorCode = (int)fileCollection.SetUpFileCollection(args, ProgramRunType.CommandLine);

                        if (errorCode != 0)//Issue with the file collection. Error message will already be written to console by function.
                            return errorCode;

                        // New-format sets decide by whether an output file was set, not by the
                        // argument count.
                        if (fileCollection.WriteToFile == null)//Run application but open with files ready to read in.
                        {
                            Application.Run(new Form1(settingsFileName, ((NewFileCollection)fileCollection).FilesToRead.ToArray(), fileCollection));
                        }
                        else //Otherwise begin loading the file and extracting events etc.
                        {
                            errorCode = ProcessFiles(fileCollection);
                        }
                        break;
                    default:
                        Console.WriteLine("Error: The file collection you wish to view is invalid.");
                        return errorCode;
                }
            }
            return errorCode;
        }

        private static int ProcessFiles(FileCollection fileCollection)
        {
            ErrorCodeClass errorCodeClass = new ErrorCodeClass();
            string settingsFilePath = Path.Combine(Application.StartupPath, settingsFileName);
            // Records are extracted into the object GetInstance returns, and that same list is
            // later handed to SetWarningsInfo and CSVWriter.
            EventRecordSet eventRecords = EventRecordSet.GetInstance;



            if (fileCollection is OldFileCollection)
            {
                eventRecords.ExtractEvents(fileCollection.EventLogFiles.ToList(), programRunType: ProgramRunType.CommandLine, errorCodeClass: errorCodeClass);
            }
            else if (fileCollection is NewFileCollection)
            {
                eventRecords.ExtractEvents(((NewFileCollection)fileCollection).FilesToRead, programRunType: ProgramRunType.CommandLine, errorCodeClass: errorCodeClass);
                // Sorting happens only for new-format sets, after extraction has filled the record
                // list.
                eventRecords.SortEventsByTime(fileCollection);

            }
            else
            {
                errorCodeClass.ErrorStatus = ErrorStatus.InvalidFileCollection;
            }

            // Extraction reports failure through errorCodeClass rather than a return value; for
            // example InvalidFileCollection leaves here as exit code 3.
            if (errorCodeClass.ErrorStatus != ErrorStatus.Ok)
            {
                Console.WriteLine("Error: Failed to parse file.");
                return (int)errorCodeClass.ErrorStatus;
            }
            EventDisplaySettings eventDisplaySettings = new EventDisplaySettings();

            if (!File.Exists(settingsFilePath))
            {
                string questionForUser = "Warning: Cannot finding Settings.ini file. Create default file? y/n";
                string yesMessage = "No settings file created. CSV file not created.";

                // AskUserInput prints its second argument on n, so declining prints the
                // no-settings text and exits with 0 without writing a CSV.
                if (AskUserInput(questionForUser, yesMessage))
                {
                    eventDisplaySettings.CreateDefaultSettingsFile(settingsFilePath);
                }
                else
                {
                    return 0;
                }
            }
            // A freshly created default file is read back through this same call; a failed read
            // returns CorruptedSettingsFile, exit code 5.
            if (!eventDisplaySettings.ReadSettingsFromFile(settingsFilePath))
            {
                errorCodeClass.ErrorStatus = ErrorStatus.CorruptedSettingsFile;
                Console.WriteLine("Error: Settings.ini file is corrupted.");
                return (int)errorCodeClass.ErrorStatus;
            }

            // Called after the settings are loaded and before any write, with the full extracted
            // record list.
            eventDisplaySettings.SetWarningsInfo(eventRecords.EventRecords);

            // When no output file was set there is nothing to write, and the method returns 0.
            if (fileCollection.WriteToFile != null)
            {


                Console.WriteLine("Your chosen write to file is {0}", fileCollection.WriteToFile);
                bool fileAlreadyExists = File.Exists(fileCollection.WriteToFile);
                Delimiter delimiter = fileCollection.Delimiter;

                // Declining the overwrite prints the second argument and falls through to the
                // final return 0; answering y lets CSVWriter replace the file's contents.
                if (fileAlreadyExists)
                {
                    string questionForUser = "Warning: File already exists. Are you sure you want to overwrite it? y/n";
                    string yesMessage = "File not written.";
                    if (AskUserInput(questionForUser, yesMessage))
                    {
                        Console.WriteLine("File to write to is {0}", fileCollection.WriteToFile);
                        CSVWriter.WriteToCSVFile(
                            fileCollection.WriteToFile,
                            eventRecords.EventRecords,
                            eventDisplaySettings,
                            ProgramRunType.CommandLine,
                            errorCodeClass,
                            delimiter);

                        // errorCodeClass is Ok on entry, so it stays Ok unless CSVWriter caught an
                        // access or IO error and set FailedToWriteToCSV, which exits as code 4.
                        if (errorCodeClass.ErrorStatus == ErrorStatus.Ok)
                        {
                            Console.WriteLine("File written successfully.");
                        }

                        else if (errorCodeClass.ErrorStatus == ErrorStatus.FailedToWriteToCSV)
                        {
                            Console.WriteLine("Failed to write file to CSV.");
                        }
                        return (int)errorCodeClass.ErrorStatus;
                    }
                }
                else
                {
                    CSVWriter.WriteToCSVFile(
                           fileCollection.WriteToFile,
                           eventRecords.EventRecords,
                           eventDisplaySettings,
                           ProgramRunType.CommandLine,
                           errorCodeClass,
                           delimiter);
                    if (errorCodeClass.ErrorStatus == ErrorStatus.Ok)
                    {
                        Console.WriteLine("File written successfully.");
                    }

                    else if (errorCodeClass.ErrorStatus == ErrorStatus.FailedToWriteToCSV)
                    {
                        Console.WriteLine("Failed to write file to CSV.");
                    }
                    return (int)errorCodeClass.ErrorStatus;
                }
            }
            return 0;

        }

        /// <summary>
        /// Asks until the reply is exactly "y" or "n". The match is case-sensitive and untrimmed,
        /// so "Y" or "y " asks again. Returns false after printing responseMessage on n, and
        /// when standard input has ended, which counts as n.
        /// </summary>
        private static bool AskUserInput(string questionForUser, string responseMessage)
        {
            string userResp;
            do
            {
                Console.WriteLine(questionForUser);
                // Without the fallback a closed input stream would give null and userResp.Equals
                // would throw; mapping it to n also ends the loop.
                userResp = Console.ReadLine() ?? "n";

            } while (!userResp.Equals("y") && !userResp.Equals("n"));

            if (userResp.Equals("n"))
            {
                Console.WriteLine(responseMessage);
                return false;
            }
            return true;
        }

    }

}
