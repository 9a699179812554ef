/*
 * Storage record with virtual properties, so subclasses can override any of them.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class RecordingStorage
    {
        public virtual int Id { get; set; }

        public virtual string Path { get; set; }

        public virtual int Mode { get; set; }

        public virtual int SizeInMB { get; set; }
    }
}
