/*
 * Identity, versions, root path and last update time of the running system, stored as plain
 * properties.
 */
using System;

namespace JALNOBEX.NVR.Types
{
    public class SystemInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Version DBVersion { get; set; }
        public Version SystemVersion { get; set; }
        public Guid SystemUniqueId { get; set; }
        public string SystemRootPath { get; set; }
        public DateTime LastUpdateTime { get; set; }

    }
}
