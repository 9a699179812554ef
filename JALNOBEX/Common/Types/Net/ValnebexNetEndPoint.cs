using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types.Net
{
    /// <summary>
    /// Holds a ValnebexNet specific end point.
    /// </summary>
    public class ValnebexNetEndPoint : EndPoint
    {
        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>
        /// The group.
        /// </value>
        [HelpInfo("Parent NVR's id.")]
        public string Group { get; set; }
    }
}
