namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// ValnebexNetConnectionData class.
    /// </summary>
    public class ValnebexNetConnectionData : ConnectionData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValnebexNetConnectionData"/> class.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        /// <param name="username">The username.</param>
        /// <param name="pass">The pass.</param>
        /// <param name="preferredServiceVersion">The preferred service version.</param>
        public ValnebexNetConnectionData(EndPoint endPoint, string username, string pass, ServiceVersion preferredServiceVersion)
            : base(endPoint, username, pass, preferredServiceVersion)
        {
            
        }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>
        /// The group.
        /// </value>
        public string Group { get; set; }
    }
}
