using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;
using JALNOBEX.Common.Types.Versioning;

namespace JALNOBEX.Common.Types.Discovery
{
    /// <summary>
    /// Devices discovery information.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/DeviceDiscoveryInfo")]
    public class DeviceDiscoveryInfo
    {
        /// <summary>
        /// Holds the generated hash code.
        /// </summary>
        private int? hashCode;

        /// <summary>
        /// Gets or sets the end points.
        /// </summary>
        /// <value>
        /// The end points.
        /// </value>
        [DataMember]
        public EndPoint[] EndPoints { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the hardware.
        /// </summary>
        /// <value>
        /// The hardware.
        /// </value>
        [DataMember]
        public string Hardware { get; set; }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        [DataMember]
        public DiscoveryDeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the UUID.
        /// </summary>
        /// <value>
        /// The UUID.
        /// </value>
        [DataMember]
        public string Uuid { get; set; }

        /// <summary>
        /// Marked as available from version 2 onward.
        /// </summary>
        [Version_2]
        [DataMember]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Initialized by neither the constructor nor GetHashCode, so it may be null.
        /// </summary>
        [DataMember]
        public string[] Scopes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDiscoveryInfo"/> class.
        /// </summary>
        public DeviceDiscoveryInfo()
        {
            // Starts empty, never null, so IsThisMe can call Contains without a null check.
            this.EndPoints = new EndPoint[0];
            // Unknown is the type used until discovery gives a real one.
            this.DeviceType = DiscoveryDeviceType.Unknown;
            // These three start as empty strings, not null, so an empty Uuid sends GetHashCode to
            // the end point fallback.
            this.Name = this.Hardware = this.Uuid = string.Empty;
        }

        /// <summary>
        /// Determines whether this instance is this me a specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is me; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">value</exception>
        public bool IsThisMe(EndPoint value)
        {
            // A null end point is rejected rather than treated as no match.
            if (value == null)
                throw new ArgumentNullException("value");

            // Contains uses EndPoint's equality, and throws if EndPoints was set to null after
            // construction.
            return this.EndPoints.Contains(value);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is computed once and cached, so later changes to Uuid or EndPoints do not
            // change it; change neither while the object is in a hash set or dictionary.
            if (this.hashCode == null)
            {
                // Uuid comes first; end points are used only when it is empty, for example two end
                // points giving the hash of "a,b".
                if (!string.IsNullOrEmpty(this.Uuid))
                    this.hashCode = this.Uuid.GetHashCode();
                else if (this.EndPoints != null && this.EndPoints.Length > 0)
                    this.hashCode = String.Join(",", this.EndPoints.Select(p => p.ToString()).ToArray()).GetHashCode();
                else
                    this.hashCode = String.Empty.GetHashCode();
            }

            // Equals is not overridden here, so equal hashes alone do not make two instances
            // equal.
            return (int)this.hashCode;
        }
    }
}
