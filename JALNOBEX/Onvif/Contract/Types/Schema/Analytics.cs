namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Analytics modules and rules of a profile (tt:VideoAnalyticsConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class VideoAnalyticsConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration { get; set; }

        [XmlElement(Order = 1)]
        public RuleEngineConfiguration RuleEngineConfiguration { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// The analytics modules of a configuration (tt:AnalyticsEngineConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AnalyticsEngineConfiguration
    {
        [XmlElement("AnalyticsModule", Order = 0)]
        public Config[] AnalyticsModule { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// The rules of a configuration (tt:RuleEngineConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RuleEngineConfiguration
    {
        [XmlElement("Rule", Order = 0)]
        public Config[] Rule { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// An analytics module or rule: name, type and parameters (tt:Config).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Config
    {
        [XmlElement(Order = 0)]
        public ItemList Parameters { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>Qualified name of the module or rule type.</summary>
        [XmlAttribute]
        public XmlQualifiedName Type { get; set; }
    }

    /// <summary>
    /// Simple and element parameters of a module or rule (tt:ItemList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ItemList
    {
        [XmlElement("SimpleItem", Order = 0)]
        public ItemListSimpleItem[] SimpleItem { get; set; }

        [XmlElement("ElementItem", Order = 1)]
        public ItemListElementItem[] ElementItem { get; set; }

        [XmlElement(Order = 2)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// A name and value parameter (SimpleItem of tt:ItemList).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = OnvifNamespaces.Schema)]
    public class ItemListSimpleItem
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }

    /// <summary>
    /// A named parameter holding XML (ElementItem of tt:ItemList).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = OnvifNamespaces.Schema)]
    public class ItemListElementItem
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement Any { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// Analytics module types the device supports (tt:SupportedAnalyticsModules).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SupportedAnalyticsModules
    {
        [XmlElement("AnalyticsModuleContentSchemaLocation", DataType = "anyURI", Order = 0)]
        public string[] AnalyticsModuleContentSchemaLocation { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Rule types the device supports (tt:SupportedRules).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SupportedRules
    {
        [XmlElement("RuleContentSchemaLocation", DataType = "anyURI", Order = 0)]
        public string[] RuleContentSchemaLocation { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Allowed values of a rule parameter (tan:ConfigOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Analytics)]
    public class ConfigOptions
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public XmlQualifiedName RuleType { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }
}
