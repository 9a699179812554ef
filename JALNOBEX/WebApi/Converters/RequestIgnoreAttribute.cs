using System;

namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Indicates that the applied attribute or Enum value can be ignored for requests.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequestIgnoreAttribute : Attribute { }
}
