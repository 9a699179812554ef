/*
 * Contract for a byte-level serial link. Call Initialize with endpoint, user and settings, then
 * Connect. Transmit sends bytes, and onReceivedData delivers incoming ones.
 */
using System;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface ISerialProvider
    {
        ILogger log { set; }

        void Initialize(EndPoint dnsEndPoint, User user, SerialSettings serialSettings);

        void Connect();

        void Disconnect();

        void Transmit(object sender, Byte[] buff);

        event Action<Byte[]> onReceivedData;
    }
}
