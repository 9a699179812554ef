using System;

namespace JALNOBEX.NVR.Types.Options
{
    /// <summary>
    /// Options holding one pixel-search flag, which is also their sort order.
    /// </summary>
    public class DeviceCapabilitiesOptions : IComparable<DeviceCapabilitiesOptions>
    {
        public bool PixelSearchData { get; set; }

        /// <summary>
        /// A null other sorts first, and false orders before true.
        /// </summary>
        public int CompareTo(DeviceCapabilitiesOptions other)
        {
            if(other == null)
            {
                return 1;
            }
            return this.PixelSearchData.CompareTo(other.PixelSearchData);
        }
    }
}
