using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    using System.IO.Ports;

    using WebApi.Converters;

    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// A local serial configuration settings.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public struct SerialSettings
    {
        /// <summary>
        /// The port for communications, including but not limited to all available COM ports.
        /// </summary>
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// The baud rate.
        /// </summary>
        [DataMember]
        public int BaudRate { get; set; }
        /// <summary>
        /// The parity-checking protocol.
        /// </summary>
        [DataMember]
        public Parity Parity { get; set; }
        /// <summary>
        /// The byte size of the data bits transmitted.
        /// </summary>
        [DataMember]
        public int DataBits { get; set; }
        /// <summary>
        /// The standard number of stopbits per byte.
        /// </summary>
        [DataMember]
        public StopBits StopBits { get; set; }
    }

    /// <summary>
    /// A serial configuration object.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class SerialConfiguration
    {
        /// <summary>
        /// Serial configuration id (<see cref="Guid"></see>).
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// Serial settings.
        /// </summary>
        [DataMember]
        public SerialSettings SerialSettings { get; set; }
        /// <summary>
        /// true if we are using local serial device. false when using device serial port.
        /// </summary>
        [DataMember]
        public bool IsLocal { get { return !DeviceId.HasValue; } private set { } }
        /// <summary>
        /// Device id (<see cref="Guid"></see>).
        /// </summary>
        [DataMember]
        public Guid? DeviceId { get; set; }
    }
}
