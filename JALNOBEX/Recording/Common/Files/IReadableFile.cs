/*
 * Read side of a recording file: opening for reading, clone detection, timeline sequence, header,
 * indexed frame entries, frames read through pools and time segments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.NVR;
using JALNOBEX.Recording.Common.TimeSegments;

namespace JALNOBEX.Recording.Common.Files
{
    public interface IReadableFile : IFile
    {
        bool IsOpen { get; }

        bool IsCloneFile { get; }

        Task<bool> OpenForReading();

        ulong TimeLineSequence { get; }

        FileHeader GetFileHeader();

        FrameEntryExt GetFrameEntry(int index);

        Task<Frame> ReadFrame(FrameEntryExt frameEntry, FramePool framePool, PacketPool packetPool, bool readOnlyHeader = false);

        List<TimeSegment> ReadTimeSegments();
    }
}
