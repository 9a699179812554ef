using System;

namespace JALNOBEX.Configurations
{
    /// <summary>
    /// ConfigurationNotInitialized exception.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ConfigurationNotInitializedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ConfigurationNotInitializedException" /> class.
        /// </summary>
        public ConfigurationNotInitializedException() : base(
            "Configuration was not initialized. Call Initialize() first.")
        {
        }
    }
}
