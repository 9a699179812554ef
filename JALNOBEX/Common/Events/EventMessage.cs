/*
 * Renders a SystemEvent as an XML Message element in a fixed namespace with the tt prefix. The
 * element carries UtcTime and PropertyOperation attributes and Source, Key, Data and Extension
 * children. Source and the optional primary data pair come from the caller. The event's ExtraData
 * adds further data items, and the Extension holds the whole event serialized as text. The result
 * is built with LINQ to XML and reparsed so callers receive an XmlElement. A static namespace
 * manager for the tt prefix is prepared once, when the type is initialized.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace JALNOBEX.Common.Events
{
    public class EventMessage
    {
        public const string MESSAGE_NAMESPACE = "http://www.onvif.org/ver10/schema";
        private static System.Xml.Linq.XNamespace ns = MESSAGE_NAMESPACE;
        private SystemEvent systemEvent;

        public KeyValuePair<string, string> Source { get; set; }
        public KeyValuePair<string, string>? Data { get; set; }

        /// <summary>
        /// Evaluating this field runs Init once during type initialization, which fills
        /// XmlNamespaceManager; the bool itself is never read.
        /// </summary>
        private static bool dummy = Init();
        public static System.Xml.XmlNamespaceManager XmlNamespaceManager { get; private set; }

        public EventMessage(SystemEvent systemEvent, KeyValuePair<string, string> source, KeyValuePair<string, string>? data)
        {
            this.systemEvent = systemEvent;
            this.Source = source;
            this.Data = data;
        }


        /// <summary>
        /// Builds the manager over the name table of a tiny document that declares the namespace,
        /// then registers the tt prefix explicitly.
        /// </summary>
        private static bool Init()
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            var xml = @"<tt:Root xmlns:tt=""http://www.onvif.org/ver10/schema"">
</tt:Root>
";
            xDoc.LoadXml(xml);
            XmlNamespaceManager = new XmlNamespaceManager(xDoc.NameTable);
            XmlNamespaceManager.AddNamespace("tt", MESSAGE_NAMESPACE);
            return true;
        }
        
        public System.Xml.XmlElement ToXmlElement()
        {
            //FORMAT: yyyy-MM-ddTHH:mm:ss.fffZ

            XElement extension = new XElement(ns + "Extension",
                    new XElement(ns + "SimpleItem",
                    new XAttribute("Name", "JALNOBEX-SystemEvent"),
                    new XAttribute("Value", this.systemEvent.ToXml())));


            List<XElement> dataItems = new List<XElement>();
            // The primary item is written only when both its name and its value are non-empty.
            if (this.Data != null &&
                    !string.IsNullOrEmpty(Data.Value.Key) &&
                    !string.IsNullOrEmpty(Data.Value.Value))
            {
                dataItems.Add(
                    new XElement(ns + "SimpleItem",
                    new XAttribute("Name", Data.Value.Key),
                    new XAttribute("Value", Data.Value.Value)));
            }

            if (systemEvent.ExtraData != null)
            {
                foreach (var item in systemEvent.ExtraData)
                {
                    // Skips ExtraData entries whose key equals the primary data key. This applies
                    // even when the primary item itself was not written because its value was
                    // empty.
                    if (Data != null)
                    {
                        //if ExtraData item.Key is equals with Data.Key
                        //then it was already added
                        if (Data.Value.Key == item.Key) continue;
                    }

                    dataItems.Add(
                    new XElement(ns + "SimpleItem",
                    new XAttribute("Name", item.Key),
                    new XAttribute("Value", item.Value)));
                }
            }

            XElement data;
            // Both branches produce a Data element; it is empty when there are no items.
            if (dataItems.Count == 0)
            {
                data = new XElement(ns + "Data");
            }
            else
            {
                data = new XElement(ns + "Data", dataItems);
            }

            // Key is always written empty.
            var key = new XElement(ns + "Key");

            var source = new XElement(ns + "Source",
                        new XElement(ns + "SimpleItem",
                        new XAttribute("Name", this.Source.Key),
                        new XAttribute("Value", this.Source.Value)));


            // Any operation not listed stays Changed, and New is reported as Initialized.
            string operation = "Changed";
            switch (this.systemEvent.Operation)
            {
                case EventOperation.Changed:
                    operation = "Changed";
                    break;
                case EventOperation.Deleted:
                    operation = "Deleted";
                    break;
                case EventOperation.New:
                case EventOperation.Initialized:
                    operation = "Initialized";
                    break;
            }
            

            // The T and Z in the format are literal characters, and no UTC conversion happens
            // here, so Time must already be in UTC.
            XElement message = new XElement(ns + "Message",
                        new XAttribute(XNamespace.Xmlns + "tt", ns),
                        new XAttribute("UtcTime", this.systemEvent.Time.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),  //FORMAT: yyyy-MM-ddTHH:mm:ss.fffZ
                        new XAttribute("PropertyOperation", operation),
                        source,
                        key,
                        data,
                        extension);


            var xDoc = new System.Xml.XmlDocument();

            // Round-trips through a string so that the result is an XmlElement owned by a fresh
            // XmlDocument.
            xDoc.LoadXml(message.ToString());

            return xDoc.DocumentElement;
        }
    }
}
