/*
 * Registers a serial-provider identity (Id, Name) whose every operation throws
 * NotSupportedException. Because the inherited Initialize calls SetPort, initializing it throws
 * too, and handlers added to onReceivedData are discarded.
 */
using System;
using System.IO.Ports;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class AxisSerialPortProvider : BaseSerialPortProvider
    {
        public static Guid Id
        {
            get { return new Guid("6EAEC0AD-B638-44AF-A190-49FDC74330AC"); }
        }

        public static string Name
        {
            get { return "AXIS Serial Port"; }
        }

        public override void Connect()
        {
            throw new NotSupportedException();
        }

        public override void Disconnect()
        {
            throw new NotSupportedException();
        }

        protected override void SetPort()
        {
            throw new NotSupportedException();
        }

        protected override void Transmit(byte[] buff)
        {
            throw new NotSupportedException();
        }

        public override event Action<byte[]> onReceivedData
        {
            add { }
            remove { }
        }
    }
}
