/*
 * Moves network settings out of GeneralData row 1 into the settings file. The stored XML is
 * deserialized; if it is missing or can't be read, the file's current content is used instead.
 * That result is saved to the file and the row is deleted.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;
using JALNOBEX.Common;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Common.Types;
using Version = System.Version;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170403)]
    public class Version_1_0_0_87 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 87); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            NetworkSettings networkSettings = null;
            string networkSettingsXml = helper.ExecuteScalar("SELECT [Data] FROM [main].[GeneralData] WHERE Id=1") as string;
            if(!string.IsNullOrEmpty(networkSettingsXml))
            {
                try
                {
                    // Any deserialization error is swallowed, so a bad row falls back to the
                    // file's content instead of failing the migration.
                    networkSettings = SerializationHelper.FromXml<NetworkSettings>(networkSettingsXml);
                }
                catch { }
            }

            if(networkSettings == null)
            {
                networkSettings = TenantInstance<NetworkSettingsFile>.Instance.Get().ResultUnwrapped();
            }

            TenantInstance<NetworkSettingsFile>.Instance.Save(networkSettings).WaitForFinish();
            helper.ExecuteScalar("DELETE FROM [main].[GeneralData] WHERE Id=1");
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
