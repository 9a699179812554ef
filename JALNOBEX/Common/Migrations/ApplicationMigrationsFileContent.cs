/*
 * Holds the set of application versions already recorded as migrated; the constructor starts it
 * empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.Common.Migrations
{
    public class ApplicationMigrationsFileContent
    {
        public HashSet<Version> Versions { get; set; }

        public ApplicationMigrationsFileContent()
        {
            Versions = new HashSet<Version>();
        }
    }
}
