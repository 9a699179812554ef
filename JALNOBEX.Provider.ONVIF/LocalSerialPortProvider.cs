/*
 * Sends queued command frames out of a local serial port. SetPort, called by Initialize, closes
 * any open port, builds a SerialPort from serialSettings and opens it. If that throws, the error
 * is logged and serialPort is set to null, which makes Transmit drop frames. Received data is
 * never raised, because the event accessors ignore handlers.
 */
using System;
using System.IO.Ports;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class LocalSerialPortProvider : BaseSerialPortProvider
    {
        public static Guid Id
        {
            get { return new Guid("9AA9B69C-972A-41A9-9748-677A58032A29"); }
        }

        public static string Name
        {
            get { return "Local Serial Port"; }
        }
        private SerialPort serialPort;
        protected override void SetPort()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
            }
            try
            {
                serialPort = new SerialPort(serialSettings.PortName, serialSettings.BaudRate, serialSettings.Parity, serialSettings.DataBits, serialSettings.StopBits);
                Connect();
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error,"Serial Error opening my port {0}", e.Message);
                serialPort = null;
            }
        }

        /// <summary>
        /// The IsOpen checks make Connect on an open port, or Disconnect on a closed one, do
        /// nothing.
        /// </summary>
        public override void Connect()
        {
            if (serialPort != null && !serialPort.IsOpen)
            {
                serialPort.Open();
            }
        }

        public override void Disconnect()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }
        /// <summary>
        /// Writes the whole buffer in one call.
        /// </summary>
        protected override void Transmit(byte[] buff)
        {
            if (serialPort != null)
            {
                serialPort.Write(buff, 0, buff.Length);
            }
        }

        public override event Action<byte[]> onReceivedData
        {
            add { }
            remove { }
        }
    }
}
