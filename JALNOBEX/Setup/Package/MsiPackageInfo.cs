/*
 * Holds what MsiPackage.GetInfo reads from an installer database: Fill maps rows of its Property
 * table onto the product fields, and GetInfo then copies the summary-information fields. ToString
 * lists all of them, one per line.
 */
using System;
using System.Text;

namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides general information about a .msi package
    /// </summary>
    public class MsiPackageInfo : SetupPackageInfo
    {
        /// <summary>
        /// Stays Guid.Empty when the ProductCode property is absent, empty or not parseable as a
        /// GUID.
        /// </summary>
        public Guid ProductCode { get; internal set; }

        public string ProductLanguage { get; internal set; }

        public string Manufacturer { get; internal set; }

        /// <summary>
        /// Follows the same rule as ProductCode, driven by the UpgradeCode property.
        /// </summary>
        public Guid UpgradeCode { get; internal set; }

        /// <summary>
        /// Fill does not set these six; MsiPackage.GetInfo assigns them from the database summary
        /// information after Fill has run.
        /// </summary>
        public string Author { get; internal set; }
        public string Comments { get; internal set; }
        public string CreatingApp { get; internal set; }
        public string Subject { get; internal set; }
        public string Title { get; internal set; }
        public string Template { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the MsiPackageInfo class
        /// </summary>
        internal MsiPackageInfo() { }

        internal override void Fill(Property[] properties)
        {
            foreach (var p in properties)
            {
                // Lower-casing makes the match case-insensitive, so "ProductCode" and
                // "PRODUCTCODE" reach the same case. Names without a case are ignored, and a
                // repeated name overwrites the earlier value.
                switch (p.Name.ToLower())
                {
                    case "productname":
                        this.ProductName = p.Value ?? String.Empty;
                        break;
                    case "productcode":
                        {
                            // Inside a switch within a foreach, continue skips to the next
                            // property, leaving any earlier ProductCode in place.
                            if (p.Value == null || p.Value.Length == 0) continue;
                            Guid guid;
                            // Guid.TryParse accepts both braced and unbraced forms; text it
                            // rejects is skipped rather than raising.
                            if (!Guid.TryParse(p.Value, out guid)) continue;
                            this.ProductCode = guid;
                            break;
                        }
                    case "productlanguage":
                        {
                            this.ProductLanguage = p.Value ?? String.Empty;
                            break;
                        }
                    case "fileversion":
                        {
                            this.FileVersion = p.Value ?? String.Empty;
                            break;
                        }
                    case "manufacturer":
                        {
                            this.Manufacturer = p.Value ?? String.Empty;
                            break;
                        }
                    case "upgradecode":
                        {
                            if (p.Value == null || p.Value.Length == 0) continue;
                            Guid guid;
                            if (!Guid.TryParse(p.Value, out guid)) continue;
                            this.UpgradeCode = guid;
                            break;
                        }
              
                }
            }
        }

        /// <summary>
        /// Null fields format as empty text, and no newline follows the final Comments line.
        /// </summary>
        public override string ToString()
        {
            var buff = new StringBuilder();
            buff.AppendFormat("Product name: {0}", this.ProductName);
            buff.AppendLine();
            buff.AppendFormat("Version: {0}", this.FileVersion);
            buff.AppendLine();
            buff.AppendFormat("Upgrade code: {0}", this.UpgradeCode);
            buff.AppendLine();
            buff.AppendFormat("Product code: {0}", this.ProductCode);
            buff.AppendLine();
            buff.AppendFormat("Language: {0}", this.ProductLanguage);
            buff.AppendLine();
            buff.AppendFormat("Manufacturer: {0}", this.Manufacturer);
            buff.AppendLine();
            buff.AppendFormat("Author: {0}", this.Author);
            buff.AppendLine();
            buff.AppendFormat("Subject: {0}", this.Subject);
            buff.AppendLine();
            buff.AppendFormat("Title: {0}", this.Title);
            buff.AppendLine();
            buff.AppendFormat("Template: {0}", this.Template);
            buff.AppendLine();
            buff.AppendFormat("Creating app: {0}", this.CreatingApp);
            buff.AppendLine();
            buff.AppendFormat("Comments: {0}", this.Comments);
            return buff.ToString();
        }
    }
}
