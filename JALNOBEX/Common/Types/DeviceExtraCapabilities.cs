namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Describes class names which are not interpreted automatically and require extra attention.
    /// </summary>
    public class DeviceExtraCapabilities
    {
        /// <summary>
        /// Gets or sets the service versions exposed by the device.
        /// </summary>
        /// <value>
        /// The service versions.
        /// </value>
        public ServiceVersion[] ServiceVersions { get; set; }
    }
}
