using System.IO;
using System.Threading.Tasks;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Utilities.Tasks;

namespace JALNOBEX.Common.FileIO
{
    /// <summary>
    /// Base of the per-tenant files that hold one object as XML (data contract form): Get reads it
    /// (null when the file does not exist), Save writes it, creating the folder; reads and writes
    /// of one file never overlap.
    /// </summary>
    public abstract class XmlFileWrapper<T, TContent> : TenantInstance<T> where T : class
    {
        private readonly TaskMutex taskMutex = new TaskMutex();

        public abstract string FilePath { get; protected set; }

        protected XmlFileWrapper(string logCategory)
            : base(logCategory)
        {
        }

        public async Task<TContent> Get()
        {
            if (!File.Exists(FilePath))
                return default(TContent);

            var content = default(TContent);
            await taskMutex.Lock(async () =>
            {
                content = await SerializationHelper.DataContractDeserializeFileAsync<TContent>(FilePath);
            });
            return content;
        }

        public async Task Save(TContent content)
        {
            var directory = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            await taskMutex.Lock(async () =>
            {
                await SerializationHelper.DataContractSerializeToFileAsync(content, FilePath);
            });
            Logger.Info("Saved {0}.", FilePath);
        }
    }
}
