using System;
using System.Linq;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using System.Data;
using JALNOBEX.DAL.Common;
using JALNOBEX.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170703)]
    public class Version_1_0_0_91 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 91); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            helper.CommitTransaction();
            helper.ExecuteNonQuery("PRAGMA foreign_keys=OFF");
            helper.BeginTransaction();
            try
            {
                string tableName = "SystemInfo";
                // All rows are read before the drop, since they are copied back once the new table
                // exists.
                DataTable table = helper.ExecuteQuery($"select * from [{tableName}]");

                var fileContent = TenantInstance<SystemInfoFile>.Instance.Get();
                // Reads row 0, so the table must hold at least one row whose SystemUniqueId parses
                // as a Guid.
                fileContent.SystemUniqueId = Guid.Parse(table.Rows[0]["SystemUniqueId"].ToString());
                TenantInstance<SystemInfoFile>.Instance.Save(fileContent);

                helper.DropTable(tableName);

                string createTableSql = @"CREATE TABLE [SystemInfo] (
  [Id] NVARCHAR(36) NOT NULL UNIQUE, 
  [Name] NVARCHAR NOT NULL, 
  [Version] NVARCHAR NOT NULL, 
  [SystemVersion] NVARCHAR NOT NULL, 
  [CreateTime] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, 
  [LastUpdateTime] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, 
  CONSTRAINT [sqlite_autoindex_SystemInfo_1] PRIMARY KEY ([Id]));";

                helper.ExecuteNonQuery(createTableSql);
                helper.CopyAllData(table, tableName);
            }
            catch (Exception e)
            {
                // On failure the work is rolled back, foreign keys are turned on again and a fresh
                // transaction is opened before rethrowing. This leaves the helper in the same
                // transaction state as on success.
                helper.RollbackTransaction();
                helper.ExecuteNonQuery("PRAGMA foreign_keys=ON;");
                helper.BeginTransaction();
                throw e;
            }
            helper.CommitTransaction();
            helper.ExecuteNonQuery("PRAGMA foreign_keys=ON;");
            helper.BeginTransaction();
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
