namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    public enum ServiceVersion
    {
        None = 0,
        ProfileS = 1,
        ProfileT = 2,
        /// <summary>
        /// The ONVIF media service versions: ver10 (Media1) and ver20 (Media2).
        /// </summary>
        Media1 = 3,
        Media2 = 4
    }
}
