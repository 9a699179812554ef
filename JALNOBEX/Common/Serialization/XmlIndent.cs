namespace JALNOBEX.Common.Serialization
{
    /// <summary>
    /// Whether SerializationHelper.ToXml writes indented XML.
    /// </summary>
    public enum XmlIndent
    {
        No,
        Yes
    }
}
