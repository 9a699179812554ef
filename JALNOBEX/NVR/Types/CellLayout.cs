using System.Runtime.Serialization;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Data member fields, so a default value is 0 rows and 0 columns.
    /// </summary>
    public struct CellLayout
    {
        /// <summary>
        /// Gets or sets the Rows.
        /// </summary>
        [DataMember]
        public int Rows;

        /// <summary>
        /// Gets or sets the Columns.
        /// </summary>
        [DataMember]
        public int Columns;
    }
}
