/*
 * Turns the name/value pairs that ExePackage.GetProperties reads from the file's version resource
 * into ProductName and FileVersion on the shared SetupPackageInfo base, and formats them as two
 * lines.
 */
using System;
using System.Text;

namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides general information about a .exe package
    /// </summary>
    public class ExePackageInfo : SetupPackageInfo
    {
        /// <summary>
        /// Initializes a new instance of the ExePackageInfo class
        /// </summary>
        internal ExePackageInfo() { }

        internal override void Fill(Property[] properties)
        {
            foreach (var p in properties)
            {
                // Lower-casing makes name matching case-insensitive; null values become empty
                // strings, other names are ignored, and an empty array leaves both fields null.
                switch (p.Name.ToLower())
                {
                    case "productname":
                        this.ProductName = p.Value ?? String.Empty;
                        break;
                    case "fileversion":
                        this.FileVersion = p.Value ?? String.Empty;
                        break;
                }
            }
        }

        public override string ToString()
        {
            var buff = new StringBuilder();
            buff.AppendFormat("Product name: {0}", this.ProductName);
            buff.AppendLine();
            buff.AppendFormat("Version: {0}", this.FileVersion);
            return buff.ToString();
        }
    }
}
