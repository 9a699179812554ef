namespace JALNOBEX.Common.Types.Versioning
{
    /// <summary>
    /// Indicates version 3 or above .
    /// </summary>
    public class Version_3Attribute : VersionBaseAttribute
    {
    }
}
