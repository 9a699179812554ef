using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Volumes
{
    /// <summary>
    /// Has every volume of the manager check its state, on request (Trigger).
    /// </summary>
    public class VolumeManagerMonitor
    {
        private readonly Func<IReadOnlyCollection<Volume>> getVolumes;
        private readonly ILogger log = TenantLocator.ResolveLog("NVR.Services.Volume");

        public VolumeManagerMonitor(Func<IReadOnlyCollection<Volume>> getVolumes)
        {
            this.getVolumes = getVolumes;
        }

        /// <summary>
        /// A volume whose check throws is logged and the others are still checked.
        /// </summary>
        public void Trigger()
        {
            foreach (var volume in this.getVolumes())
            {
                try
                {
                    volume.ValidateState();
                }
                catch (Exception ex)
                {
                    this.log.Write(LogLevel.Warn, "VolumeManagerMonitor - Trigger, volume {0}: {1}", volume.VolumeRoot, ex.Message);
                }
            }
        }
    }
}
