using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;

namespace JALNOBEX.AppServer.DAL.Configuration.Migrations
{
    /// <summary>
    /// FluentMigrator orders migrations by this number, so it has to stay above the number of every
    /// earlier migration in this assembly.
    /// </summary>
    [Migration(20180301)]
    public class Version_1_0_0_102 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 102); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            // Version with new Rule with new GroupId and GroupType Rule behaviour
            string sql = @"CREATE TABLE [Rule] (
              [Id] NVARCHAR(36) NOT NULL UNIQUE, 
              [Name] NVARCHAR(64) NOT NULL,
              [Description] NVARCHAR(1024),
              [SuspensionInterval] INTEGER, 
              [Condition] TEXT NOT NULL, 
              [Enabled] BOOLEAN NOT NULL DEFAULT 1, 
              [Internal] BOOLEAN NOT NULL, 
              [OnActions] TEXT NOT NULL, 
              [OffActions] TEXT, 
              [GroupId] NVARCHAR(36), 
              [GroupType] INTEGER NOT NULL,            
              CONSTRAINT [sqlite_autoindex_Rule_1] PRIMARY KEY ([Id]));";


            // The triggers are kept out of the CREATE TABLE text and passed as the second
            // argument.
            string ruleTrigger = @"
                CREATE TRIGGER [IRuleTrigger] AFTER INSERT ON [Rule] BEGIN UPDATE [SystemInfo] SET [LastUpdateTime] = DATETIME ('now'); END;
                CREATE TRIGGER [URuleTrigger] AFTER UPDATE ON [Rule] BEGIN UPDATE [SystemInfo] SET [LastUpdateTime] = DATETIME ('now'); END;
                CREATE TRIGGER [DRuleTrigger] AFTER DELETE ON [Rule] BEGIN UPDATE [SystemInfo] SET [LastUpdateTime] = DATETIME ('now'); END;";

            // GroupType is NOT NULL with no DEFAULT, so whatever fills the rebuilt table has to
            // supply a value for it on every row.
            helper.AlterTable_IgnoreFK(sql, ruleTrigger, "Rule");
        }

        public override void MigrateDown(MigrationHelper dbHelper)
        {
            throw new System.NotImplementedException();
        }
    }
}
