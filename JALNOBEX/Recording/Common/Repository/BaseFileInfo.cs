/*
 * Plain data holder for a recording file's location: root path, source, recording and track
 * identity, timeline sequence and start time.
 */
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.NVR.Types;
using System;
using System.Collections.Concurrent;
using JALNOBEX.Recording.Common.TimeSegments;
using JALNOBEX.Common.Types;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Common.Repository
{
	public class BaseFileInfo
	{
		public string RootPath;
		public string SourceUuid;
		public string RecordingUuid;
		public long TrackId;
		public UInt64 TimeLineSequence;
		public DateTime StartTime;
	}

}
