namespace JALNOBEX.NVR.Common
{
    /// <summary>
    /// Configuration argument exception.
    /// This exception is thrown when the configuration is invalid due to an invalid argument
    /// </summary>
    public class ConfigurationArgumentException : ConfigurationException
    {
        /// <summary>
        /// ConfigurationArgumentException constructor
        /// </summary>
        /// <param name="msg">Error message</param>
        public ConfigurationArgumentException(string msg) : base(msg)
        {
        }
    }
}
