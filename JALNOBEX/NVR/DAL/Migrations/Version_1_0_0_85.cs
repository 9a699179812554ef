/*
 * Unwraps the network settings in GeneralData row 1. The WebApiServerSettings element inside
 * NetworkSettings is renamed to NetworkSettings and becomes the whole stored document.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;
using JALNOBEX.Common.Serialization;
using Device = JALNOBEX.NVR.DAL.Configuration.Device;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170219)]
    public class Version_1_0_0_85 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 85); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            string networkSettingsXml = helper.ExecuteScalar("SELECT [Data] FROM [main].[GeneralData] WHERE Id=1") as string;
            if (!string.IsNullOrEmpty(networkSettingsXml))
            {
                var settings = XDocument.Parse(networkSettingsXml);
                // The path is relative to the document, so it matches a root element named
                // NetworkSettings that has a WebApiServerSettings child.
                XElement webApi = settings.XPathSelectElement("NetworkSettings/WebApiServerSettings");
                webApi.Name = "NetworkSettings";
                // Only the renamed element is serialized, so any siblings of WebApiServerSettings
                // under the old root are dropped.
                helper.ExecuteNonQuery($"UPDATE [main].[GeneralData] SET [Data]='{webApi.ToString().Replace("'", "''")}' WHERE Id=1");
            }
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
