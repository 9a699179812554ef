using System;

namespace JALNOBEX.Configurations
{
    /// <summary>
    /// ConfigurationAlreadyInitalized exception.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ConfigurationAlreadyInitializedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ConfigurationAlreadyInitializedException"/> class.
        /// </summary>
        public ConfigurationAlreadyInitializedException() : base(
            "Configuration already initialized. " +
            "You cannot initialize it again.")
        {
        }
    }
}
