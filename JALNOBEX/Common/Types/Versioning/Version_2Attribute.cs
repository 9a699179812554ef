namespace JALNOBEX.Common.Types.Versioning
{
    /// <summary>
    /// Indicates version 2 or above .
    /// </summary>
    public class Version_2Attribute : VersionBaseAttribute
    {
    }
}
