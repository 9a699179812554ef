/*
 * Declares an exception type built only from a message string.
 */
using System;

namespace JALNOBEX.NVR.Configurations
{
    public class ConfigEmptyException : Exception
    {
        /// <summary>
        /// Hands the message straight to the base Exception.
        /// </summary>
        public ConfigEmptyException(string message) : base(message) { }
    }
}
