/*
 * Lazily loads per-vendor model data from XML files registered in the static constructor and
 * caches it. Once a file exists, it is deserialized only once per process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace JALNOBEX.Provider.ONVIF.Device
{
    internal static class VendorInformationFactory
    {
        private static Dictionary<string, ModelsWrapper> vendorsInformation = new Dictionary<string, ModelsWrapper>();

        private static object locker = new object();

        private class ModelsWrapper
        {
            public string FilePath { get; set; }
            public ModelsData Models { get; set; }
        }

        static VendorInformationFactory()
        {
            // "iqeye" is the only key registered. The default comparer makes lookups
            // case-sensitive, and the relative path resolves against the process's current
            // directory.
            vendorsInformation.Add("iqeye", new ModelsWrapper { FilePath = ".\\Providers\\Device\\VendorInformation\\IQeyeModelData.xml" });
        }

        public static ModelsData GetModelsData(string vendor)
        {
            // An unknown vendor throws ArgumentException, while a known vendor whose file is
            // missing returns null.
            if (vendorsInformation.TryGetValue(vendor, out var wrapper) == false)
            {
                throw new ArgumentException(string.Format("VendorInformationFactory - Error, Vendor:{0} is unknown", vendor));
            }

            // Fast path that skips the lock once the data is cached.
            if (wrapper.Models != null)
            {
                return wrapper.Models;
            }

            lock (locker)
            {
                // Checked again inside the lock, so when two threads arrive together the file is
                // deserialized only once.
                if (wrapper.Models == null)
                {
                    if (File.Exists(wrapper.FilePath) == false)
                    {
                        // Nothing is cached on this path, so a later call tries again once the
                        // file exists.
                        return null;
                    }

                    var serializer = new XmlSerializer(typeof(ModelsData));
                    ModelsData data;

                    using (FileStream fileStream = new FileStream(wrapper.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        data = (ModelsData)serializer.Deserialize(fileStream);
                    }

                    wrapper.Models = data;
                }

                return wrapper.Models;
            }
        }
    }
}
