/*
 * Reads one field from an already split array of strings by index and converts it to a flags
 * value, an unsigned or signed 64-bit integer, a string or a UTC DateTime. Each method checks the
 * index first, so an index equal to the array length fails with "Element not found" before any
 * parse; failed conversions throw a plain Exception.
 */
using System;

namespace JALNOBEX.Recording.Common.Repository
{
    public static class ParseElementSplit
    {
        /// <summary>
        /// The text is parsed as a signed long and cast to the enum, so bit combinations and
        /// undefined values pass through unchanged.
        /// </summary>
        internal static JALNOBEX.NVR.Types.FileFlags Parse_FileFlags(string[] elements, long element)
        {
            long result = 0;

            // A negative index passes this check, and the array access itself then throws.
            if (elements.Length <= element)
            {
                throw new Exception("Element not found " + element);
            }

            if (!long.TryParse(elements[element], out result))
            {
                throw new Exception("Element cant be parsed to ulong " + element);
            }

            return (JALNOBEX.NVR.Types.FileFlags)result;
        }
        internal static ulong Parse_Ulong(string[] elements, long element)
        {
            ulong result = 0;

            if (elements.Length <= element)
            {
                throw new Exception("Element not found " + element);
            }

            // Text with a minus sign, such as "-5", fails here, while Parse_Long accepts it.
            if (!ulong.TryParse(elements[element], out result))
            {
                throw new Exception("Element cant be parsed to ulong " + element);
            }

            return result;
        }
        internal static long Parse_Long(string[] elements, long element)
        {
            long result = 0;

            if (elements.Length <= element)
            {
                throw new Exception("Element not found " + element);
            }

            if (!long.TryParse(elements[element], out result))
            {
                throw new Exception("Element cant be parsed to ulong " + element);
            }

            return result;
        }
        internal static string Parse_String(string[] elements, long element)
        {
            if (elements.Length <= element)
            {
                throw new Exception("Element not found " + element);
            }

            // The field is returned as it is, including an empty string.
            return elements[element];
        }
        internal static DateTime Parse_DateTime(string[] elements, long element, string format)
        {
            if (elements.Length <= element)
            {
                throw new Exception("Element not found " + element);
            }

            DateTime result2;
            // The text must match format exactly under the invariant culture; with AssumeUniversal
            // and AdjustToUniversal, text without an offset is read as UTC and text with one is
            // shifted, so 12:00+02:00 becomes 10:00 UTC.
            if (!DateTime.TryParseExact(elements[element], format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out result2))
            {
                throw new Exception("Element cant be parsed to ulong " + element);
            }

            return result2;
        }

    }
}
