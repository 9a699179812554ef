/*
 * Brings a tenant's application data up to date at startup. Start first runs the always-on folder
 * migration, then reads the recorded versions from the migrations file. It runs each listed
 * migration newer than the highest recorded one, in version order, then records the newest listed
 * version and saves the file. Any failure along the way surfaces as ApplicationMigrationsException
 * wrapping the original error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Migrations.Versions;
using JALNOBEX.Common.Net;

namespace JALNOBEX.Common.Migrations
{
    public class ApplicationMigrator : TenantInstance<ApplicationMigrator>
    {
		public ApplicationMigrator()
			: base("Common.Migrations")
		{
		}

        private IEnumerable<IApplicationMigration> GetMigrations()
        {
            // New migrations are added to this list, which is sorted by the Fix form of each
            // version; Start records its Last entry, so the list must not be empty.
            return new List<IApplicationMigration>
			{
				new ApplicationMigration_1_3_0_0(),
            }.OrderBy(m => m.Version.Fix());
        }

        public async Task Start()
        {
            try
            {
				RunAlways();

                var migrations = GetMigrations();

                //
                // Read application migrations file
                var content = await TenantInstance<ApplicationMigrationsFile>.Instance.Get();
                // With no migrations file yet, no migration runs, and the newest listed version is
                // recorded as if it were already applied.
                if (content == null)
                    //
                    // Create and save application migrations file with the very first migration 
                    content = new ApplicationMigrationsFileContent();
                else
                {
                    //
                    // Get latest migration version
                    var version = content.Versions.OrderBy(v => v.Fix()).Last();

                    //
                    // Run migrations
                    foreach (var migration in migrations)
                        if (migration.Version.Fix() > version.Fix())
                        {
                            Logger.Info(string.Format("Running application migration {0}.", migration.Version));
                            migration.Migrate();
                        }
                }

                //
                // Store version migration as version
                content.Versions.Add(migrations.Last().Version.Fix());

                //
                // Save application migration's file 
                await TenantInstance<ApplicationMigrationsFile>.Instance.Save(content);
            }
            catch (Exception e)
            {
                throw new ApplicationMigrationsException(e);
            }
        }

		private void RunAlways()
		{
			new RunAlwaysApplicationMigration_1().Migrate();
		}
    }
}
