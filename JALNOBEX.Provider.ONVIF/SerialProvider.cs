/*
 * Exports a MEF factory for serial port providers and defines a serial provider in which every
 * operation is unsupported.
 */
using System;
using System.ComponentModel.Composition;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    [Export(typeof(BaseProviderFactory<ISerialProvider>))]
    public class SerialProviderFactory : BaseProviderFactory<ISerialProvider>
    {
        /// <summary>
        /// Id is ignored; each call returns a new LocalSerialPortProvider that carries the given
        /// logger.
        /// </summary>
        public override ISerialProvider ProviderCreate(Guid Id, ILogger log)
        {
            return new LocalSerialPortProvider() { log = log };
        }
    }

    public class ValnebexSerialProvider : BaseSerialPortProvider
    {
        /// <summary>
        /// A new Guid is built on each read, but always with the same value.
        /// </summary>
        public static Guid Id { get { return new Guid("F9DC8414-165E-47EB-AE9D-614B4AF909BA"); } }
        public static string Name { get { return "VALNEBEX Serial Port"; } }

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

        /// <summary>
        /// Handlers are discarded, so subscribing never delivers any data.
        /// </summary>
        public override event Action<byte[]> onReceivedData
        {
            add { }
            remove { }
        }
    }
}
