using System;
using System.ComponentModel;
using System.Reflection;

namespace Event_File_Reader_7_2
{
    static class FileParseEnums
    {
        /// <summary>
        /// Returns the first [Description] text on the member, or the member name when it has none.
        /// A value with no named member, such as a combined flag value, has no field and returns
        /// value.ToString().
        /// </summary>
        internal static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi?.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
