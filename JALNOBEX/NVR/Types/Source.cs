using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class Source
    {
        #region Properties

        public Guid SourceId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name of the recording, used in case of a rebuild of the recordingSummary database to recreate a non existing recording.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the location of the source
        /// </summary>
        /// <value>
        /// A Summary of the location of the source, like a building address.
        /// </value>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the description of the source.
        /// </summary>
        /// <value>
        /// A description of the source, its manufacturer etc.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address to which the source is streaming data from. (multicast, unicast).
        /// </value>
        public string Address { get; set; }

        #endregion

    }
}
