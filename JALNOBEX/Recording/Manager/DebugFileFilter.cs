/*
 * Chain filter tied to one stream that opens a fresh binary file when built, passes each frame on
 * to the next link unchanged, and closes the file on Dispose.
 */
using System;
using System.IO;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager
{
    public class DebugFileFilter : Chain<Frame>
    {
        public ILogger log { private get; set; } = new NullLog();
        BinaryWriter binFile;
        Guid streamId;

        public DebugFileFilter(Guid streamId)
        {
            this.streamId = streamId;

            // The stream id in the name keeps each stream's file separate.
            var debugFilePath = string.Format(@"d:\tmp\RecVideo{0}.bin", streamId);

            // The existing file is deleted first because FileMode.CreateNew throws an IOException
            // when the file is already there.
            if (File.Exists(debugFilePath))
            {
                File.Delete(debugFilePath);
            }
            binFile = new BinaryWriter(File.Open(debugFilePath, FileMode.CreateNew,
                FileAccess.ReadWrite));
        }

        public override void Process(Frame frame)
        {
            ProcessNext(frame);
        }

        public override void Dispose()
        {
            binFile.Close();
        }
    }

}
