using System;

namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Indicates that the applied attribute of Enum value can be ignored for responses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ResponseIgnoreAttribute : Attribute { }
}
