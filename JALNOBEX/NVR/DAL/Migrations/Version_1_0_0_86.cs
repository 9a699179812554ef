/*
 * Turns an HttpsOnly Mode in the network settings XML of GeneralData row 1 into HttpAndHttps and
 * leaves other modes as they are.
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
    [Migration(20170220)]
    public class Version_1_0_0_86 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 86); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            string networkSettingsXml = helper.ExecuteScalar("SELECT [Data] FROM [main].[GeneralData] WHERE Id=1") as string;
            if (!string.IsNullOrEmpty(networkSettingsXml))
            {
                // The text match is exact, so it finds only the tag written with no spaces or
                // attributes, as <Mode>HttpsOnly</Mode>.
                if(networkSettingsXml.Contains("<Mode>HttpsOnly</Mode>"))
                {
                    networkSettingsXml = networkSettingsXml.Replace("<Mode>HttpsOnly</Mode>", "<Mode>HttpAndHttps</Mode>");
                }
                // The row is always rewritten once non-empty data was read. Doubling single quotes
                // keeps the XML valid as an SQL string literal.
                helper.ExecuteNonQuery($"UPDATE [main].[GeneralData] SET [Data]='{networkSettingsXml.Replace("'", "''")}' WHERE Id=1");
            }
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
