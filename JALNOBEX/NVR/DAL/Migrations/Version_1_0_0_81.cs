/*
 * Adds the GeneralData row with Id 3, named Upgrade, holding an UpgradeSettings document with an
 * empty VersionBeforeUpgrade element.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using System.Xml.XPath;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Common.Types;
using Version = System.Version;
using Device = JALNOBEX.NVR.DAL.Configuration.Device;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170111)]
    public class Version_1_0_0_81 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 81); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            try
            {
                // Values are positional, so this relies on GeneralData having three columns in
                // this order. Any error, including an existing Id 3, is swallowed, so the
                // migration still succeeds.
                helper.ExecuteNonQuery("INSERT INTO [main].[GeneralData] VALUES(3, 'Upgrade', '<UpgradeSettings><VersionBeforeUpgrade></VersionBeforeUpgrade></UpgradeSettings>');");
            }
            catch { }// per case that Id=3 exists already
        }
        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
