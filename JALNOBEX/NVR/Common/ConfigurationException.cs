using System;

namespace JALNOBEX.NVR.Common
{
    /// <summary>
    /// Configuration exception.
    /// Base class for configuration exceptions.
    /// </summary>
    public class ConfigurationException : Exception
    {
        #region constructosr

        /// <summary>
        /// Configuration exception constructor.
        /// </summary>
        /// <param name="message">Error message</param>
        public ConfigurationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Configuration exception constructor.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="innerException">Original source exception</param>
        public ConfigurationException(string message, Exception innerException)
            : base(string.Format("{0}. Check inner exception for more details.", message), innerException)
        {
        }

        #endregion
    }
}
