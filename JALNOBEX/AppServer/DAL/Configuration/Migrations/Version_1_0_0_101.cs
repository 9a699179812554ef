/*
 * Applies database version 1.0.0.101. Its up step runs one raw SQL statement that sets Fixed to 0
 * on every Profile row whose AsProfile flag is 1, and leaves other Profile rows unchanged.
 */
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;

namespace JALNOBEX.AppServer.DAL.Configuration.Migrations
{
    [MigrationAttribute(20180227)]
    public class Version_1_0_0_101 : MigrationBase
    {
        protected override System.Version Version
        {
            get { return new System.Version(1, 0, 0, 101); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            string sql = "UPDATE[Profile] SET Fixed = 0 WHERE AsProfile = 1;";
            helper.ExecuteNonQuery(sql);
        }

        public override void MigrateDown(MigrationHelper dbHelper)
        {
            throw new System.NotImplementedException();
        }
    }
}
