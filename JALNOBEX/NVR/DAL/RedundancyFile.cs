/*
 * Reports whether redundancy.xml exists in the AppDataStorage folder. The file system is checked
 * on the first Exists call only, and that answer is cached, so later creation or deletion of the
 * file goes unseen by this instance.
 */
using System.IO;
using JALNOBEX.Common;
using JALNOBEX.Common.FileIO;

namespace JALNOBEX.NVR.DAL
{
    public class RedundancyFile : TenantInstance<RedundancyFile>
    {
        const string Name = "redundancy.xml";

        private bool exists;
        private bool loaded;

        public bool Exists()
        {
            if (!loaded)
            {
                exists = File.Exists(MapPath.Instance.Get(MapPath.SpecialFolder.AppDataStorage, Name));
                loaded = true;
            }

            return exists;
        }

        public RedundancyFile() : this("JALNOBEX.NVR.DAL")
        {
        }

        public RedundancyFile(string logCategory) : base(logCategory)
        {
        }
    }
}
