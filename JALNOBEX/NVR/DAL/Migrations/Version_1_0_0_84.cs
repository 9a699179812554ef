/*
 * Shifts the network Mode text in GeneralData row 1 by string replacement and writes the XML back.
 */
using System;
using System.Linq;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using System.Xml.XPath;
using JALNOBEX.Common.Serialization;
using Device = JALNOBEX.NVR.DAL.Configuration.Device;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170214)]
    public class Version_1_0_0_84 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 84); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            string networkSettingsXml = helper.ExecuteScalar("SELECT [Data] FROM [main].[GeneralData] WHERE Id=1") as string;
            if (!string.IsNullOrEmpty(networkSettingsXml))
            {
                // The replacements are chosen by case: HttpOnly becomes HttpAndHttps, and
                // otherwise HttpAndHttps becomes HttpsOnly. Because of the else, a value moves one
                // step only; for example HttpOnly ends as HttpAndHttps, not HttpsOnly.
                if(networkSettingsXml.Contains("<Mode>HttpOnly</Mode>"))
                {
                    networkSettingsXml = networkSettingsXml.Replace("<Mode>HttpOnly</Mode>", "<Mode>HttpAndHttps</Mode>");
                }
                else
                {
                    networkSettingsXml = networkSettingsXml.Replace("<Mode>HttpAndHttps</Mode>", "<Mode>HttpsOnly</Mode>");
                }
                // Quotes are doubled for the SQL literal, and the row is written even when no
                // replacement matched.
                helper.ExecuteNonQuery($"UPDATE [main].[GeneralData] SET [Data]='{networkSettingsXml.Replace("'", "''")}' WHERE Id=1");
            }
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
