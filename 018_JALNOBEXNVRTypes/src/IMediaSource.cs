using System;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A media source of a device (video or audio) that a recording can be made for.
    /// </summary>
    public interface IMediaSource
    {
        /// <summary>
        /// Source id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Id of the device the source belongs to.
        /// </summary>
        Guid DeviceId { get; }
    }
}
