/*
 * Rewrites the Mode in the network settings XML stored in GeneralData row 1, folding the two
 * HTTP-plus-HTTPS modes into HttpAndHttps. The XML is read as a string, edited by plain text
 * replacement and written back.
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
    [Migration(20170212)]
    public class Version_1_0_0_83 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 83); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
string networkSettingsXml = helper.ExecuteScalar("SELECT [Data] FROM [main].[GeneralData] WHERE Id=1") as string;
if (!string.IsNullOrEmpty(networkSettingsXml))
{
    // HttpOnly needs no change, so the method returns without writing anything.
    if(networkSettingsXml.Contains("<Mode>HttpOnly</Mode>"))
    {
        return;
    }

    if(networkSettingsXml.Contains("<Mode>HttpHttpsNoRedirect</Mode>"))
    {
        networkSettingsXml = networkSettingsXml.Replace("<Mode>HttpHttpsNoRedirect</Mode>", "<Mode>HttpAndHttps</Mode>");
    }
    else if(networkSettingsXml.Contains("<Mode>HttpHttpsWithRedirect</Mode>"))
    {
        networkSettingsXml = networkSettingsXml.Replace("<Mode>HttpHttpsWithRedirect</Mode>", "<Mode>HttpAndHttps</Mode>");
    }
    // This also runs when neither mode matched, writing the row back unchanged. Single quotes are
    // doubled so the XML fits inside the SQL string literal.
    helper.ExecuteNonQuery($"UPDATE [main].[GeneralData] SET [Data]='{networkSettingsXml.Replace("'", "''")}' WHERE Id=1");
}
}

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
