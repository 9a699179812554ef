/*
 * Contract that creates Frame objects and exposes a PacketPool.
 */
using JALNOBEX.NVR;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface IFrameFactory
    {
        Frame CreateFrame();
        PacketPool Packets { get; }
    }
}
