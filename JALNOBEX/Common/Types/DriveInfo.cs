/*
 * Serializable snapshot of a drive, using the same property names as System.IO.DriveInfo and
 * reusing its DriveType enum. The sizes are held as long values.
 */
using System.IO;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class DriveInfo
    {
        public long AvailableFreeSpace { get; set; }
        public string DriveFormat { get; set; }
        public DriveType DriveType { get; set; }
        public bool IsReady { get; set; }
        public string Name { get; set; }
        public long TotalFreeSpace { get; set; }
        public long TotalSize { get; set; }
        public string VolumeLabel { get; set; }
    }
}
