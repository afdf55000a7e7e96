/*
 * Turns packed integers read from stored files into display text. ConvertTime gives hh:mm:ss, with
 * an optional millisecond field, and ConvertDate gives dd/mm/yyyy. Both are pure static functions
 * with no shared state.
 */
using System;
using System.Linq;

namespace Event_File_Reader_7_2
{
    static class DateTimeConversion
    {
        private const int FatStartYear = 1980;
        /// <summary>
        /// timestamp is from stored file - FAT time format. Returns a STRING!!!
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        internal static string ConvertTime(uint timestamp, bool includeMs) 
        {
            // The raw value is divided by 16 and the result is treated as milliseconds. For
            // example, 57,600,000 / 16 = 3,600,000 ms, which prints as 01:00:00, or as
            // 01:00:00:000 when milliseconds are included.
            timestamp = timestamp / 16;
            uint totalSeconds = timestamp / 1000;
            uint totalMinutes = totalSeconds / 60;
            // Hours are not reduced modulo 24, so a value longer than a day prints as 24 or more,
            // and 100 or more hours print with three digits.
            uint totalHours = totalMinutes / 60;
            uint remainderMS = timestamp % 1000;
            uint remainderSec = totalSeconds % 60;
            uint remainderMinutes = totalMinutes % 60;

            String msText = Convert.ToString(remainderMS);
            msText = msText.PadLeft(3, '0');
            String secText = Convert.ToString(remainderSec);
            secText = secText.PadLeft(2, '0');
            String minText = Convert.ToString(remainderMinutes);
            minText = minText.PadLeft(2, '0');
            String hourText = Convert.ToString(totalHours);
            hourText = hourText.PadLeft(2, '0');

            string result = hourText + ":" + minText + ":" + secText;
            if (includeMs)
                result += ":" + msText;

            return result;
        }

        /// <summary>
        /// fatDate is from stored file - FAT date format. Returns a STRING!!!
        /// </summary>
        /// <param name="fatDate"></param>
        /// <returns></returns>
        internal static string ConvertDate(uint fatDate)
        {
            // Bits 9 and up hold the year as an offset from 1980, bits 5-8 hold the month and bits
            // 0-4 hold the day. Each shift pair isolates one field in the 32-bit value, so (44 <<
            // 9) | (3 << 5) | 7 gives 07/03/2024.
            String year = Convert.ToString((fatDate >> 9) + FatStartYear);
            String month = Convert.ToString((fatDate << 23) >> (23 + 5));
            String day = Convert.ToString((fatDate << 27) >> (27));

            string result = day.PadLeft(2, '0') + "/" + month.PadLeft(2, '0') + "/" + year;

            return result;
        }
    }
}
