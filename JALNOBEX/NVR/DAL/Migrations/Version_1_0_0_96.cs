/*
 * Replaces the UGeneralData trigger so it updates SystemInfo.LastUpdateTime only when a
 * GeneralData row's Data changes and its Id is not 1001.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20171018)]
    public class Version_1_0_0_96 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 96); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            // The drop comes first because CREATE TRIGGER fails when a trigger with that name
            // exists. Being a plain DROP, it needs the trigger to be present.
            string updateSystemInfoId = string.Format(
@"drop TRIGGER [UGeneralData];
CREATE TRIGGER [UGeneralData]
AFTER UPDATE
ON [GeneralData]
FOR EACH ROW when
NEW.Data <> OLD.Data and OLD.Id <> {0}
BEGIN 
UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); 
END;", 1001);
		    helper.ExecuteNonQuery(updateSystemInfoId);
		}

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
