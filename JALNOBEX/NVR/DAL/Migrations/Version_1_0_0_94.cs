/*
 * Adds GeneralData row 1003, named SyncDevices, with the value true.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170903)]
    public class Version_1_0_0_94 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 94); }
        }
		public override void MigrateUp(MigrationHelper helper)
		{
		    // The value is stored as the text 'true', and values are given in column order without
		    // column names.
		    string generalData = "INSERT INTO GeneralData VALUES(1003, 'SyncDevices', 'true');";
            helper.ExecuteNonQuery(generalData);
        }

		public override void MigrateDown ( MigrationHelper helper )
		{
			throw new NotImplementedException ();
		}
	}
}
