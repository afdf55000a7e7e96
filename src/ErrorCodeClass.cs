using System;

namespace Event_File_Reader_7_2
{
    #region ErrorCodes
    // this is a class that will allow one to retrieve error messages from an error code. Mostly, it's
    // just a bunch of translated error codes.
    internal class ErrorCodeClass
    {
        // our overall error status is representd by an instance of the enum 'ErrorStatus'.
        internal ErrorStatus ErrorStatus { get; set; }

        /// <summary>
        /// Starts at Ok so that loaders only overwrite it on failure.
        /// </summary>
        internal ErrorCodeClass()
        {
            this.ErrorStatus = ErrorStatus.Ok;
        }

        // this function converts an error code, represented by an enumerate type, and returns the error message.
        internal static String GetErrorMessage(ErrorStatus errorStatus)
        {
            // This text reaches scripts through GetErrorAsString. Any value without a case,
            // including integers cast from outside the enum, gets the unknown-error message.
            switch (errorStatus)
            {
                case ErrorStatus.Canceled:
                    return "Operation canceled before completeion.";
                case ErrorStatus.Ok:
                    return "Executed successfully.";
                case ErrorStatus.UnauthorizedFileAccess:
                    return "Error: Unauthorized file access.";
                case ErrorStatus.InputFileNotFound:
                    return "Error: The file you have requested could not be found.";
                case ErrorStatus.InvalidFileCollection:
                    return "Error: The file collection you have requested was invalid. Files must have matching prefixes and be continuously numbered and have the correct extensions.";
                case ErrorStatus.FailedToWriteToCSV:
                    return "Error: Failed to write to CSV file.";
                case ErrorStatus.CorruptedSettingsFile:
                    return "Error: The settings file has been corrupted.";
                case ErrorStatus.ReferenceToUnloadedFile:
                    return "Error: No file has been loaded. Please load a file before requesting information about the event log file.";
                case ErrorStatus.InvalidRecordRequest:
                    return "Error: The record you have requested is out of range. Please request a record greater than or equal to zero, and less than the number of records in the file.";
                case ErrorStatus.IncorrectBufferSize:
                    return "Error: The input buffer size was incorrect.";
                case ErrorStatus.InvalidDelimiter:
                    return "Error: The decimal delimiter you have entered is invalid. Please enter 0 to set the decimal delimiter to a period or 1 to set the decimal delimiter to a comma.";
                default:
                    return "Error: An unknown error has occurred.";
            }
        }
    }
    #endregion
}
