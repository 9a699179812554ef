using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [MigrationAttribute(20150930)]
    public class Version_1_0_0_60 : MigrationBase
    {
        protected override System.Version Version
        {
            get { return new System.Version(1, 0, 0, 60); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            string sql1 = @"CREATE TABLE [SystemInfo] (
                [Id] VARCHAR(36) NOT NULL UNIQUE, 
                [Name] varchar(50) NOT NULL, 
                [Version] varchar(50) NOT NULL, 
                [SystemUniqueId] varchar(50) NOT NULL, 
                [SystemVersion] NVARCHAR NOT NULL, 
                [UsingFifo] BOOLEAN NOT NULL DEFAULT true,
                [CreateTime] DATETIME DEFAULT CURRENT_TIMESTAMP, 
                [LatestActivityTime] DATETIME DEFAULT CURRENT_TIMESTAMP, 
                CONSTRAINT [] PRIMARY KEY ([Id]));";

            // The lambda ignores its argument o, so the ColumnsMap supplies DateTime.MinValue for
            // any input, not the column's CURRENT_TIMESTAMP default.
            helper.AlterTable(sql1, null, "SystemInfo",
                new ColumnsMap("LatestActivityTime", new Func<object, object>(o => DateTime.MinValue)));
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new System.NotImplementedException();
        }
    }
}
