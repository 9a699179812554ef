/*
 * Carries per-session media details: one ControlSessionMediaInfo each for video, audio, the audio
 * back channel and metadata, plus session-wide ssrc, seq and clockRate integers.
 */
namespace JALNOBEX.NVR.Types
{
    public class ControlSessionInfo
    {
        public ControlSessionMediaInfo videoMediaInfo { get; set; }
        public ControlSessionMediaInfo audioMediaInfo { get; set; }
        public ControlSessionMediaInfo audioBackMediaInfo { get; set; }
        public ControlSessionMediaInfo metaDataMediaInfo { get; set; }
        public int ssrc { get; set; }
        public int seq { get; set; }
        public int clockRate { get; set; }
    }

    public class ControlSessionMediaInfo
    {
        public string presentation { get; set; }
        public int payload { get; set; }
        public int encoding { get; set; }
        public int sampleRate { get; set; }
        public int bitRate { get; set; }
        /// <summary>
        /// These four byte arrays are public fields, not properties, and stay null until assigned.
        /// </summary>
        public byte[] PPS;
        public byte[] SPS;
        public byte[] VPS;
        public byte[] VOL;
    }
}
