/*
 * Holds raw codec header bytes for a media session.
 */
namespace JALNOBEX.NVR.Types
{
    public class MediaSessionInfo
    {
        public byte[] SPS; // H.264
        public byte[] PPS; // H.264
        public byte[] VOL; // MP4
    }
}
