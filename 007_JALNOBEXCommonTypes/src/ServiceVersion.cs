namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    public enum ServiceVersion
    {
        None = 0,
        ProfileS = 1,
        ProfileT = 2
    }
}
