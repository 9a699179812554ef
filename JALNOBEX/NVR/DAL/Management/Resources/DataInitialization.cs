/*
 * Installs a SQLite trigger that stamps SystemInfo.LastUpdateTime whenever a GeneralData row's
 * Data value changes, except for the row whose Id is the LastKnownUpTime type. Execute opens a
 * context and creates the trigger inside one transaction. It then commits, or on failure passes
 * the exception to Rollback.
 */
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using System.Threading.Tasks;
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Net;

namespace JALNOBEX.NVR.DAL.Management.Resources
{
    public static class DataInitialization
    {
        public static async Task Execute()
        {
            using(DatabaseContext<NVRConfigurationEntities> context = NvrDatabaseContext.Get())
            {
                using(DatabaseContext<NVRConfigurationEntities>.Transaction transaction = context.BeginTransaction())
                {
                    try
                    {
                        await CreateGeneralDataUpdateTrigger(context);
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback(e);
                    }
                }
            }
        }

        private static async Task CreateGeneralDataUpdateTrigger(DatabaseContext<NVRConfigurationEntities> context)
        {
            // The WHEN clause fires only when Data actually differs, so an update that writes the
            // same value leaves LastUpdateTime alone; {0} is filled with the enum's integer value.
            string updateSystemInfoId = string.Format(
@"CREATE TRIGGER [UGeneralData]
AFTER UPDATE
ON [GeneralData]
FOR EACH ROW when
NEW.Data <> OLD.Data and OLD.Id <> {0}
BEGIN 
UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); 
END;", (int)JALNOBEX.Common.Types.GeneralData.GeneralDataType.LastKnownUpTime);
          await context.Entities.Database.ExecuteSqlCommandAsync(updateSystemInfoId);
        }
    }
}
