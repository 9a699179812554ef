using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [MigrationAttribute(20110905)]
    public class Version_1_0_0_56 : MigrationBase
    {
        protected override System.Version Version
        {
            get { return new System.Version(1, 0, 0, 56); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            base.AbortMigrations("Migration from database version lower than 1.0.0.56 is not supported.");
        }

        public override void MigrateDown(MigrationHelper dbHelper)
        {
            throw new System.NotImplementedException();
        }
    }
}
