/*
 * Plain property bag for a storage volume: ids, root, full path and size limit.
 */
using System;

namespace JALNOBEX.Recording.Common.Volumes
{
    public class VolumeInfo
    {
        public Guid systemId { get; set; }
        public Guid Id { get; set; }
        public String volumeRoot { get; set; }
        public String fullPath { get; set; }
        public Int64 sizelimit { get; set; }
    }
}
