/*
 * Extension methods that parse token strings into ids. Each one throws a plain Exception naming
 * the token kind when parsing fails, so null, empty, non-numeric or out-of-range input never
 * yields a default value.
 */
using System;

namespace JALNOBEX.NVR.Types
{
    public static class StringExtentions
    {
        public static int ToTrackId(this string str)
        {
            int res;
            // The default integer style allows surrounding whitespace and a sign: " 12 " gives 12,
            // while "12.0" or "3000000000" fail and throw.
            if (!int.TryParse(str, out res))
            {
                throw new Exception(string.Format("Invalid Parameter- Track Token {0}", str));
            }
            return res;
        }

        public static Guid ToRecordingId(this string str)
        {
            Guid res;
            if (!Guid.TryParse(str, out res))
            {
                throw new Exception(string.Format("Invalid Parameter- Recording Token {0}", str));
            }
            return res;
        }
        public static int ToSourceId(this string str)
        {
            int res;
            if (!int.TryParse(str, out res))
            {
                throw new Exception(string.Format("Invalid Parameter- Source Token {0}", str));
            }
            return res;
        }

        public static int ToPTZId(this string str)
        {
            int res;
            if (!int.TryParse(str, out res))
            {
                throw new Exception(string.Format("Invalid Parameter- PTZ Token {0}", str));
            }
            return res;
        }

        public static int ToProfileId(this string str)
        {
            int res;
            if (!int.TryParse(str, out res))
            {
                throw new Exception(string.Format("Invalid Parameter- Profile Token {0}", str));
            }
            return res;
        }
    }
}
