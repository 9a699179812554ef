/*
 * Switches SQLite page and journal settings, which needs a break from the surrounding transaction.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20160628)]
    public class Version_1_0_0_77 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 77); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // SQLite refuses to change journal_mode to WAL inside a transaction, so the open
            // transaction is committed first.
            helper.CommitTransaction();

            // WAL mode persists in the database file.
            helper.ExecuteNonQuery(@"PRAGMA journal_mode=WAL;
PRAGMA auto_vacuum=0;
PRAGMA encoding='UTF-8';
PRAGMA page_size=1024;");
            // A new transaction is opened here, so the code that runs after this migration again
            // works inside one.
            helper.BeginTransaction();

        }
    }
}
