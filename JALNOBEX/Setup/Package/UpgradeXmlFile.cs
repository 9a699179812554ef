/*
 * Persists two upgrade settings, the version before the upgrade and whether to push the upgrade to
 * NVRs, in an upgrade.xml whose path MapPath resolves. Save overwrites the file, Load returns null
 * when the file is absent, and a static lock serializes the write and the read within the process.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;

using JALNOBEX.Common;
using JALNOBEX.Common.FileIO;

namespace JALNOBEX.Setup.Package
{
    public class UpgradeXmlFile
    {

        /// <summary>
        /// Shared by all instances; it guards only the file write and XDocument.Load, not the
        /// existence check or the parsing.
        /// </summary>
        private static object lockObject = new object();

        public Version VersionBeforeUpgrade { get; set; }

        public bool PushUpgradeToNvrs { get; set; }

        public void Save()
        {
            lock (lockObject)
            {
                // A null VersionBeforeUpgrade produces an empty element that Load reads back as
                // null; the bool is written as true or false, which Boolean.Parse accepts.
                var document = new XDocument(

                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XElement("Upgrade",
                        new XElement("VersionBeforeUpgrade", this.VersionBeforeUpgrade),
                        new XElement("PushUpgradeToNvrs", this.PushUpgradeToNvrs)
                    )
                );

                document.Save(GetFilePath());
            }
        }

        public static UpgradeXmlFile Load()
        {
            var filePath = GetFilePath();

            if (!File.Exists(filePath)) return null;

            var upgradeXmlFile = new UpgradeXmlFile();
            var document = default(XDocument);
            lock (lockObject)
            {
                document = XDocument.Load(filePath);
            }

            var versionBeforeUpgradeText = document.XPathSelectElement($"Upgrade/VersionBeforeUpgrade")?.Value;
            // Text that is not a valid version makes Version.Parse throw out of Load.
            if (!String.IsNullOrEmpty(versionBeforeUpgradeText)) upgradeXmlFile.VersionBeforeUpgrade = Version.Parse(versionBeforeUpgradeText);

            var pushUpgradeToNvrsText = document.XPathSelectElement($"Upgrade/PushUpgradeToNvrs")?.Value;
            if (!String.IsNullOrEmpty(pushUpgradeToNvrsText)) upgradeXmlFile.PushUpgradeToNvrs = Boolean.Parse(pushUpgradeToNvrsText);

            return upgradeXmlFile;
        }

        public void Delete()
        {
            try { File.Delete(GetFilePath()); }
            catch { }
        }

        private static string GetFilePath()
        {
            return TenantInstance<MapPath>.Instance.Get(new[] { "upgrade.xml" });
        }

    }
}
