/*
 * Extension checks that compare a readable file's header times with a given time. A null file or
 * an exception while reading the header makes either check return false instead of throwing.
 */
using System;

namespace JALNOBEX.Recording.Common.Files
{
    public static class FileExtentions
    {
        public static bool IsFileTimeBigger(this IReadableFile file, DateTime time)
        {
            try
            {
                if (file == null)
                {
                    return false;
                }

                // The comparison is strict, so a header start time equal to time gives false.
                return file.GetFileHeader().startTime > time;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsFileTimeIsSmaller(this IReadableFile file, DateTime time)
        {
            try
            {
                if (file == null)
                {
                    return false;
                }

                // This check uses the header's end time, not its start time. An end time equal to
                // time gives false.
                return file.GetFileHeader().endTime < time;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
