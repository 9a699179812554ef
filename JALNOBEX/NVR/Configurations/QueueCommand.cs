using System;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations
{
    /// <summary>
    /// One PTZ request queued for a source: what to do and, for moves, presets and tours, the
    /// command's data.
    /// </summary>
    public class QueueCommand
    {
        public Guid sourceId { get; set; }

        public QueueCommandType cmdType { get; set; }

        public IPTZCommand PtzBaseCmd { get; set; }
    }
}
