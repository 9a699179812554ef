using System;
using System.IO;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Serialization;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Content of the system info file: the id that identifies this installation.
    /// </summary>
    public class SystemInfoFileContent
    {
        public Guid SystemUniqueId { get; set; }
    }

    /// <summary>
    /// Per-tenant file system-info.xml in the data folder holding the installation's unique id.
    /// Get reads it once and keeps it; when the file does not exist yet, Initialize creates it
    /// with a new id.
    /// </summary>
    public class SystemInfoFile : TenantInstance<SystemInfoFile>
    {
        private readonly object locker = new object();
        private SystemInfoFileContent content;

        public string FilePath { get; private set; }

        public SystemInfoFile()
            : base("Common.SystemInfo")
        {
            FilePath = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.Data, "system-info.xml");
        }

        /// <summary>
        /// Writes a new file with a new unique id, replacing any existing one.
        /// </summary>
        public void Initialize()
        {
            Save(new SystemInfoFileContent { SystemUniqueId = Guid.NewGuid() });
        }

        public SystemInfoFileContent Get()
        {
            lock (locker)
            {
                if (content == null)
                {
                    if (!File.Exists(FilePath))
                        Initialize();
                    else
                        content = SerializationHelper.DataContractDeserializeFile<SystemInfoFileContent>(FilePath);
                }
                return content;
            }
        }

        public void Save(SystemInfoFileContent fileContent)
        {
            lock (locker)
            {
                var directory = Path.GetDirectoryName(FilePath);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                SerializationHelper.DataContractSerializeToFile(fileContent, FilePath);
                content = fileContent;
                Logger.Info("System info saved. SystemUniqueId: {0}", fileContent.SystemUniqueId);
            }
        }
    }
}
