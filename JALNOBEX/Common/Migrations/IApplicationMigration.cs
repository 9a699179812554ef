using System;

namespace JALNOBEX.Common.Migrations
{
    /// <summary>
    /// One application migration: ApplicationMigrator runs Migrate for each whose Version is
    /// above the last recorded one.
    /// </summary>
    public interface IApplicationMigration
    {
        Version Version { get; }

        void Migrate();
    }
}
