/*
 * IP version with Unknown first, so a default value reads as Unknown.
 */
namespace JALNOBEX.Common.Types
{
    public enum IPVersion
    {
        Unknown,
        IPv4,
        IPv6
    }
}
