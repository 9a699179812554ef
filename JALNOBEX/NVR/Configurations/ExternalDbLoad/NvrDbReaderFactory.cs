/*
 * Supplies an INvrDbReader over an NVR configuration database at a given file path, such as a
 * stored external db file. Each GetNvrDevicesReader call creates a new entities object for that
 * file. The reader opens its connection in OpenRead and disposes the connection in Dispose.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public class NvrDbReaderFactory : INvrDbReaderFactory
    {
        private readonly string dbFilePath;

        public NvrDbReaderFactory(string dbFilePath)
        {
            this.dbFilePath = dbFilePath;
        }

        public INvrDbReader GetNvrDevicesReader()
        {
            return new ExternalNvrDbReader(new NVRConfigurationEntities(true, dbFilePath));
        }

        /// <summary>
        /// Uses the base constructor without arguments, so no device id list is passed to the base
        /// here.
        /// </summary>
        private class ExternalNvrDbReader : NvrDevicesReaderBase
        {
            public ExternalNvrDbReader(NVRConfigurationEntities nvrDB)
            {
                NvrDB = nvrDB;
            }

            public override async Task OpenRead()
            {
                await NvrDB.Connection.OpenAsync();
            }

            public override void Dispose()
            {
                // Only the connection is disposed; the entities object created by the factory is
                // not disposed here.
                NvrDB.Connection.Dispose();
            }
        }
    }
}
