using System;

namespace JALNOBEX.Configurations
{
    /// <summary>
    /// ConfigurationRepositoryNotFound exception.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ConfigurationRepositoryNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ConfigurationRepositoryNotFoundException" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public ConfigurationRepositoryNotFoundException(
            string path) : base(
                $"The configuration repository was not found. Repository path: {path}")
        {
        }
    }
}
