using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    /// <summary>
    /// Text of an optional id for a database column: the Guid's text, or null when there is none,
    /// so an empty reference stays NULL.
    /// </summary>
    public static class GuidExtensions
    {
        public static string ToSafeString(this Guid? id)
        {
            return id.HasValue ? id.Value.ToString() : null;
        }
    }
}
