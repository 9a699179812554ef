/*
 * Supplies an INvrDbReader over the local NVR configuration database, limited to the device ids
 * given to the factory. Each call returns a new reader, which gets a database context in OpenRead
 * and releases it in Dispose.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public class LocalNvrDbReaderFactory : INvrDbReaderFactory
    {
        private readonly IEnumerable<System.Guid> devices;

        public LocalNvrDbReaderFactory(IEnumerable<System.Guid> devices)
        {
            this.devices = devices;
        }

        public INvrDbReader GetNvrDevicesReader()
        {
            return new InternalNvrDbReader(devices);
        }

        private class InternalNvrDbReader : NvrDevicesReaderBase
        {
            /// <summary>
            /// Set only in OpenRead, so it is null until then and Dispose before OpenRead does
            /// nothing.
            /// </summary>
            private JALNOBEX.DAL.Common.DatabaseContext<NVRConfigurationEntities> context;

            public InternalNvrDbReader(IEnumerable<System.Guid> devicesToRead) : base(devicesToRead)
            {
            }

            public override async Task OpenRead()
            {
                context = NvrDatabaseContext.Get();
                this.NvrDB = context.Entities;
                // Nothing is awaited asynchronously; the method completes synchronously.
                await Task.CompletedTask;
            }

            public override void Dispose()
            {
                // Disposes the context wrapper held in the field, which disposes the entities
                // once no other holder shares them.
                context?.Dispose();
            }
        }
    }
}
