/*
 * Adds a non-null ConstantBitRate column to VideoEncoderConfiguration; existing rows get the
 * default 0.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20180109)]
    public class Version_1_0_0_99 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 99); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            // No row callback is passed, so every existing row keeps the default rather than a
            // computed value.
            helper.AddNewColumn("VideoEncoderConfiguration", "[ConstantBitRate] bool NOT NULL DEFAULT 0");
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
