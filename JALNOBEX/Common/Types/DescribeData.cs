/*
 * Mutable struct of three RTSP strings plus optional rate and encoding numbers.
 */
namespace JALNOBEX.Common.Types
{
    public struct DescribeData
    {
        public string rtspBR;
        public string rtspRTPMAP;
        public string rtspFMTP;

        public uint? sampleRate;
        public uint? bitRate;

        public long? mediaEncoding;
    }
}
