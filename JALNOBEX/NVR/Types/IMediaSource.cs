using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A media source of a device (video or audio) that a recording can be made for: its id, the
    /// id of the device it belongs to, and its token.
    /// </summary>
    public interface IMediaSource : IBaseCommonType
    {
    }
}
