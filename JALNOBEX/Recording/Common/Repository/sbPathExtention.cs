/*
 * StringBuilder extensions that compose a track's on-disk names with backslash separators. The
 * track directory is root\source.recording.trackId. Under it comes a date directory named
 * sequence.date, then a two-digit hour directory holding files named by sequence, start time,
 * flags, end time and extension. Every method appends to the builder and returns it, so calls
 * chain, and all date and time text uses FilesUtils formats.
 */
using JALNOBEX.Recording.Common.Files;
using System;
using System.Linq;
using System.Text;

namespace JALNOBEX.Recording.Common.Repository
{
    static class sbPathExtention
    {
        public static StringBuilder AppendTempPath(this StringBuilder sb, string root)
        {
            // E.g. root R gives R\temp; AppendReservedPath gives R\reserved the same way.
            return sb.AppendFormat(@"{0}\temp", root);
        }
        public static StringBuilder AppendReservedPath(this StringBuilder sb, string root)
        {
            return sb.AppendFormat(@"{0}\reserved", root);
        }
        public static StringBuilder AppendTrackPath(this StringBuilder sb, string root, string sourceUuid, string recordingUuid, long trackId)
        {
            // E.g. root R, source S, recording Q and track 7 give R\S.Q.7; the track id ends up
            // after the last dot, which DateRepositoryHandler.StateString reads back.
            return sb.AppendFormat(@"{0}\{1}.{2}.{3}", root, sourceUuid, recordingUuid, trackId);
        }

        // Naming convention: milisec_hour:min:sec_Date
        public static StringBuilder AppendDateDirectoryName(this StringBuilder sb, ulong timeLineSequence, DateTime date)
        {
            // Sequence first, then the date in FilesUtils.DateFormat, joined by a dot.
            return sb.AppendFormat(@"{0}.{1}", timeLineSequence, date.ToString(FilesUtils.DateFormat));
        }
        public static StringBuilder AppendDatePath(this StringBuilder sb, string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime date)
        {
            // Track path, a backslash, then the date directory name; e.g. sequence 12 gives
            // R\S.Q.7\12.<date text>.
            sb.AppendTrackPath(root, sourceUuid, recordingUuid, trackId);
            sb.Append(@"\");
            sb.AppendDateDirectoryName(timeLineSequence, date);

            return sb;
        }
        public static StringBuilder AppendHourPath(this StringBuilder sb, string root, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime date)
        {
            sb.AppendDatePath(root, sourceUuid, recordingUuid, trackId, timeLineSequence, date);
            // The hour comes from the same date value, zero-padded; 9 o'clock appends \09.
            return sb.AppendFormat(@"\{0:00}", date.Hour);
        }

        // Naming convention: milisec.Time.ChunkFlags.EndTime.FileExtension
        public static StringBuilder AppendFileName(this StringBuilder sb, ulong timeLineSequence, DateTime startDate, DateTime endDate, int fileFlags, string fileExtension)
        {
            // Five dot-separated parts, with the flags written as a plain integer between the
            // start and end times.
            return sb.AppendFormat("{0}.{1}.{2}.{3}.{4}", 
                timeLineSequence, 
                startDate.ToString(FilesUtils.TimeFormat),
                fileFlags,
                endDate.ToString(FilesUtils.TimeFormat),
                fileExtension);
        }

        public static StringBuilder AppendMediaFileName(this StringBuilder sb, ulong timeLineSequence, DateTime startDate, string fileExtension)
        {
            // Like AppendFileName but without flags or end time: sequence, start time and
            // extension.
            return sb.AppendFormat("{0}.{1}.{2}",
                timeLineSequence,
                startDate.ToString(FilesUtils.TimeFormat),
                fileExtension);
        }

        // Naming convention: Uuid.recording.trackId.milisec.Date.Time.ChunkFlags.FileExtension
        public static StringBuilder AppendTempFileName(this StringBuilder sb, string sourceUuid, string recordingUuid, long trackId, ulong timeLineSequence, DateTime startDate, int fileFlags, string fileExtension)
        {
            // Eight dot-separated parts: the full track identity, sequence, start date and time,
            // flags and extension, so the name alone carries what the date and hour directories
            // would otherwise supply.
            return sb.AppendFormat("{0}.{1}.{2}.{3}.{4}.{5}.{6}.{7}",
                sourceUuid,
                recordingUuid,
                trackId,
                timeLineSequence,
                startDate.ToString(FilesUtils.DateFormat),
                startDate.ToString(FilesUtils.TimeFormat),
                fileFlags,
                fileExtension);
        }
    }
}
