/*
 * Adds GeneralData row 1002, named EstimatedRetention, with the value PT0S, an ISO 8601 duration
 * of zero seconds.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
	[Migration(20170511)]
	public class Version_1_0_0_88 : MigrationBase
	{
		protected override Version Version
		{
			get { return new Version(1, 0, 0, 88); }
		}
		public override void MigrateUp(MigrationHelper helper)
		{
            // Values are positional and match the three GeneralData columns in table order.
            helper.ExecuteNonQuery(@"INSERT INTO [main].[GeneralData] VALUES(1002, 'EstimatedRetention', 'PT0S')");
        }
        public override void MigrateDown ( MigrationHelper helper )
		{
			throw new NotImplementedException ();
		}
	}
}
