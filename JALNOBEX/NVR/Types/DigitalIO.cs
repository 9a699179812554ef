using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A common digital io type.
    /// </summary>
    public class DigitalIO : IBaseCommonType
    {
        /// <summary>
        /// Digital IO id.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Digital IO token.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Device id.
        /// </summary>
        public Guid DeviceId { get; set; }
        /// <summary>
        /// Digital IO type.
        /// </summary>
        public DigitalIOType Type { get; set; }
    }

    /// <summary>
    /// Relay output, which also carries its IO settings.
    /// </summary>
    public class Relay : DigitalIO
    {
        public IOSettings Settings { get; set; }
    }

    /// <summary>
    /// Digital input, which also carries its idle state.
    /// </summary>
    public class DigitalInput : DigitalIO
    {
        /// <summary>
        /// Digital IO idle state.
        /// </summary>
        [DataMember]
        public IOIdleState IdleState { get; set; }
    }
}
