/*
 * Reads an XML data file stored beside a provider assembly and turns its provider entries into
 * ModelInfo records keyed by Guid. The constructor loads the whole document once. Each
 * GetModelInfo call maps a provider interface type to a root element name, walks that element's
 * Provider children afresh and returns a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Gateways.Providers;

namespace JALNOBEX.Gateway.Providers
{
    public class Config
    {
        private XDocument doc;        
        private string assemblyFileName;

        /// <summary>
        /// The data file name is the assembly path with its extension swapped, e.g. Plugins/Cam.dll
        /// gives Plugins/Cam.data. XDocument.Load throws if that file is missing or malformed, and
        /// nothing here catches it.
        /// </summary>
        private void LoadFromFile()
        {
            var assemblyFilePath = System.IO.Path.GetDirectoryName(assemblyFileName);
            var dataFileName = System.IO.Path.GetFileNameWithoutExtension(assemblyFileName) + ".data";

            doc = XDocument.Load(System.IO.Path.Combine(assemblyFilePath, dataFileName));
        }

        /// <summary>
        /// Any exception ends the loop silently and leaves data holding only the entries added
        /// before the failure. Causes include no element named rootName, a missing Id or Name
        /// attribute, a malformed Guid, or a duplicate Id.
        /// </summary>
        private void LoadProvider(XDocument doc, string rootName, Dictionary<Guid, ModelInfo> data)
        {
            try
            {
                var root = from p in doc.Root.Elements(rootName)
                           select p;

                var element = root.First();
                if (element != null)
                {
                    var providers = from p in element.Elements("Provider") select p;
                    foreach (var provider in providers)
                    {
                        var g = new Guid(provider.Attribute("Id").Value);

                        // RedirectId is optional and becomes Guid.Empty when the attribute is
                        // absent; every entry records the same assembly file name.
                        data.Add(g,
                             new ModelInfo()
                             {
                                 FileName = assemblyFileName,
                                 Name = provider.Attribute("Name").Value,
                                 Id = g,
                                 RedirectId = provider.Attribute("RedirectId") == null ? Guid.Empty : new Guid(provider.Attribute("RedirectId").Value),
                             });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any type other than the eight interfaces checked here yields an empty dictionary.
        /// IAudioOutProvider reads the OutStreamProvider element, not one named after its
        /// interface.
        /// </summary>
        public Dictionary<Guid, ModelInfo> GetModelInfo(Type t)
        {
            Dictionary<Guid, ModelInfo> result = new Dictionary<Guid, ModelInfo>();

            if (t == typeof(INVRProvider))
            {
                this.LoadProvider(doc, "NVRProvider", result);
            }
            else if (t == typeof(IDeviceProvider))
            {
                this.LoadProvider(doc, "DeviceProvider", result);
            }
            else if (t == typeof(IPTZProvider))
            {
                this.LoadProvider(doc, "PTZProvider", result);
            }
            else if (t == typeof(Contract.IStreamProvider))
            {
                this.LoadProvider(doc, "StreamProvider", result);
            }
            else if (t == typeof(ISerialProvider))
            {
                this.LoadProvider(doc, "SerialProvider", result);
            }
            else if (t == typeof(IEventProvider))
            {
                this.LoadProvider(doc, "EventProvider", result);
            }
            else if (t == typeof(IAudioOutProvider))
            {
                this.LoadProvider(doc, "OutStreamProvider", result);
            }
            else if (t == typeof(IPlaybackProvider))
            {
                this.LoadProvider(doc, "PlaybackProvider", result);
            }

            return result;
        }

        /// <summary>
        /// The field must be set before LoadFromFile, which reads it to find the data file.
        /// </summary>
        public Config(string assemblyFileName)
        {
            this.assemblyFileName = assemblyFileName;

            LoadFromFile();
        }
    }
}
