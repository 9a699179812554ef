/*
 * IPv6 DHCP mode: Auto is 0, then Stateful 1, Stateless 2 and Off 3.
 */
namespace JALNOBEX.Common.Types.Net
{
    public enum IPv6DHCPMode
    {
        Auto = 0,
        Stateful,
        Stateless,
        Off
    }
}
