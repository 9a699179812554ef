/*
 * Reads vendor entries and their credentials from an XML technical table. The constructor resolves
 * the file path through the tenant's MapPath instance and loads the whole document once, and each
 * query method then runs XPath over that in-memory document. Vendor lookups ignore ASCII case and
 * match when the given vendor string contains a Vendor's name attribute. Each query returns a
 * default result instead of throwing when anything fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;

namespace JALNOBEX.SyncManager.TechnicalTable
{
    public class TechnicalTableReader
    {
        private XDocument document;
        public string FilePath { get; private set; }

        public TechnicalTableReader()
        {
            FilePath = TenantInstance<Common.FileIO.MapPath>.Instance.Get("TechnicalTable\\VendorsTechnicalTable.xml");
            if (!File.Exists(FilePath))
            {
                // A missing file makes construction fail, so an instance always holds a loaded
                // document.
                throw new FileNotFoundException(FilePath);
            }
            document = XDocument.Load(FilePath);
        }

        /// <summary>
        /// Builds an XPath 1.0 string literal, which has no escape syntax. It uses single quotes
        /// unless the value contains one, then double quotes, and otherwise a concat() of pieces.
        /// Example: a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public bool VendorCustom(string vendor, out int firstCustom, out string userNameCustom)
        {
            firstCustom = 0;
            userNameCustom = "";
            bool parsed =false;
            try
            {
                // Note the argument order: the lowercased vendor argument must contain the
                // Vendor's lowercased name, so 'vendorx-eu' matches name 'VendorX'.
                string expression = string.Format("TechnicalTable/Vendor[contains({0},translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz'))]", ToXPathLiteral(vendor.ToLower()));
                foreach (object item in (System.Collections.IEnumerable)document.XPathEvaluate(expression))
                {
                    XElement node = item as XElement;
                    // Only the first matching Vendor that has both attributes is used. Its
                    // username is returned even when firstCustom fails to parse, and in that case
                    // the method returns false with firstCustom set to 0.
                    if (node != null && node.Attributes("firstCustom").Any() && node.Attributes("customUsername").Any())
                    {
                        userNameCustom = node.Attribute("customUsername").Value;
                        parsed = int.TryParse(node.Attribute("firstCustom").Value, out firstCustom);
                         return parsed;
                    }
                }
            }
            catch
            {
            }
            // Reached with false when no Vendor qualifies or when anything above throws, such as
            // for a null vendor.
            return parsed;
        }

        public List<VendorCredentials> VendorCredentials(string vendor)
        {
            try
            {
                string expression = string.Format("TechnicalTable/Vendor[contains({0},translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz'))]/Credentials", ToXPathLiteral(vendor.ToLower()));
                // For a node-set expression XPathEvaluate yields an enumerable of nodes, and each
                // match here is a Credentials element of a matching Vendor.
                var nodes = document.XPathEvaluate(expression) as IEnumerable<object>;
                var vendorCredentials = new List<VendorCredentials>();
                foreach (XElement node in nodes)
                {
                    // A Credentials element without a username or password throws here, and the
                    // catch below drops entries already collected.
                    var username = node.Attribute("username").Value;
                    var password = node.Attribute("password").Value;
                    // Vendor is the caller's string, not the name attribute, so every entry
                    // carries it even when several Vendors match.
                    vendorCredentials.Add(new VendorCredentials
                    {
                        Vendor = vendor,
                        Credentials = new Credentials
                        {
                            Username = username,
                            Password = password,
                        },
                    });
                }
                return vendorCredentials;
            }
            catch
            {
                return new List<VendorCredentials>(0);
            }
        }

        public List<VendorCredentials> GetAllVendor()
        {
            try
            {
                // Lists each Vendor's child elements as credentials, whatever their element names,
                // tagged with the Vendor's name attribute.
                string expression = string.Format("TechnicalTable/Vendor");
                var nodes = document.XPathEvaluate(expression) as IEnumerable<object>;
                var vendorCredentials = new List<VendorCredentials>();
                foreach (XElement node in nodes)
                {
                    string vendorName = node.Attribute("name").Value;
                    // Vendors without child elements add nothing.
                    if (node.HasElements)
                    {
                        foreach (var item in node.Elements())
                        {
                            var username = item.Attribute("username").Value;
                            var password = item.Attribute("password").Value;
                            vendorCredentials.Add(new VendorCredentials
                            {
                                Vendor = vendorName,
                                Credentials = new Credentials
                                {
                                    Username = username,
                                    Password = password,
                                },
                            });
                        }
                    }
                }

                return vendorCredentials;
            }
            catch
            {
                // A missing name, username or password on any entry makes the whole result empty.
                return new List<VendorCredentials>(0);
            }
        }
    }
}
