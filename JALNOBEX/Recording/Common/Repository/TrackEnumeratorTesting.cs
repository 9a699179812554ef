/*
 * Diagnostic routines that walk a track directory with the hour and file enumerators, first
 * forward and then backward, and write each item to the given log. Test runs the four walks in
 * order, then waits 500 ms before logging completion.
 */
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.Recording.Common.TimeSegments;
using System.Threading;

namespace JALNOBEX.Recording.Common.Repository
{
	public class TrackEnumeratorTesting
	{
		public static void Test(string trackPath, ILogger log)
		{
			TestHours0(trackPath, log);
			TestHours1(trackPath, log);
			TestFiles0(trackPath, log);
			TestFiles1(trackPath, log);
			Thread.Sleep(500);
			log.Write(LogLevel.Info, "TrackEnumeratorTesting: Completed");
		}

		#region hours-testing
		public static void TestHours0(string trackPath, ILogger log)
		{
			IBidirectionalEnumerator<string> tracksHours = new TrackHourEnumerator(trackPath, null);
			int i = 0;
			// Reset before MoveNext starts at the first hour; ResetToEnd before MovePrevious walks
			// back from the last one.
			tracksHours.Reset();
			while (tracksHours.MoveNext())
			{
				log.Write(LogLevel.Info, " >>>> {0}. {1}", ++i, tracksHours.Current);
			}
			i = 0;
			tracksHours.ResetToEnd();
			while (tracksHours.MovePrevious())
			{
				log.Write(LogLevel.Info, " <<<< {0}. {1}", ++i, tracksHours.Current);
			}
		}

		public static void TestHours1(string trackPath, ILogger log)
		{
			// Same two walks through the enumerable builders, with foreach driving the enumerator
			// instead of explicit moves.
			var forwardEnumarable = TrackHourEnumerator.BuildForwardEnumerable(trackPath, null);
			int i = 0;
			foreach (var hour in forwardEnumarable)
			{
				log.Write(LogLevel.Info, " >!!> {0,2:D2}. {1}", ++i, hour);
			}

			i = 0;
			var backwardEnumarable = TrackHourEnumerator.BuildBackwardEnumerable(trackPath, null);
			foreach (var hour in backwardEnumarable)
			{
				log.Write(LogLevel.Info, " <!!< {0:D2}. {1}", ++i, hour);
			}
		}
		#endregion
		#region files-testing:
		public static void TestFiles0(string trackPath, ILogger log)
		{
			// Only files matching *.tsv are walked; each forward path is parsed as a segment so
			// its start and end can be logged.
			IBidirectionalEnumerator<string> tracksFiles = new TrackPathFileEnumerator(trackPath, @"*.tsv", null);
			int i = 0;
			tracksFiles.Reset();
			while (tracksFiles.MoveNext())
			{
				var fileSegment = PathBuilder.ParseSegmentFilePath(tracksFiles.Current);
				var filename = VolumeMediaFile.GetLogShortName(fileSegment.MediaFileName);
				log.Write(LogLevel.Info, " >>>> {0,2}. [{1} .. {2}]: {3}", ++i, fileSegment.Start, fileSegment.End, filename);
			}

            
            i = 0;
            tracksFiles.ResetToEnd();
			while (tracksFiles.MovePrevious())
			{
				// The backward pass logs only the short name of the raw path, without segment
				// parsing.
				var filename = VolumeMediaFile.GetLogShortName(tracksFiles.Current);
				log.Write(LogLevel.Info, " <<<< {0,2}. {1}", ++i, filename);
			}
        }

		public static void TestFiles1(string trackPath, ILogger log)
		{
			// Forward walk logs the parsed segment itself; the backward walk logs short names of
			// the raw paths.
			var forwardEnumarable = TrackPathFileEnumerator.BuildForwardEnumerable(trackPath, @"*.tsv", null);
			int i = 0;
			foreach (var file in forwardEnumarable)
			{
				var fileSegment = PathBuilder.ParseSegmentFilePath(file);
                var filename = VolumeMediaFile.GetLogShortName(fileSegment.MediaFileName);
                log.Write(LogLevel.Info, " >!!> {0,2}. [{1}]", ++i, fileSegment, filename);
			}

			i = 0;
            var backwardEnumarable = TrackPathFileEnumerator.BuildBackwardEnumerable(trackPath, @"*.tsv", null);
			foreach (var file in backwardEnumarable)
			{
				var filename = VolumeMediaFile.GetLogShortName(file);
				log.Write(LogLevel.Info, " <!!< {0,2}. {1}", ++i, filename);
			}
        }

		#endregion
	}
}
