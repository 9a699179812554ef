using System;

namespace JALNOBEX.Common.Migrations.Versions
{
    public class ApplicationMigration_1_3_0_0 : IApplicationMigration
    {
        /// <summary>
        /// Parsed on every access, so each read gives a new instance.
        /// </summary>
        public Version Version { get { return new Version("1.3.0.0"); } }

        /// <summary>
        /// Does nothing; it only sets the baseline version recorded on first start.
        /// </summary>
        public void Migrate()
        {
        }
    }
}
