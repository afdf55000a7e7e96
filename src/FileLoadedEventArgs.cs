/*
 * Carries the number of one loaded file to handlers of FileLoaded events.
 */
using System;

namespace Event_File_Reader_7_2
{
    public class FileLoadedEventArgs : EventArgs
    {
        public readonly int number;

        public FileLoadedEventArgs(int x)
        {
            number = x;
        }
    }
}
