using System;

namespace JALNOBEX.Common.Converters.Json
{
    /// <summary>
    /// Marks a [Flags] enum as meant to be exchanged as an array of its member names rather than
    /// as one number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class FlagsArrayAttribute : Attribute
    {
    }
}
