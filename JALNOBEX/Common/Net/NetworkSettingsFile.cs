/*
 * Loads, caches and saves a tenant's network settings as an XML file. Get reads the file once and
 * fills absent sections from defaults, rewriting the file if anything was filled. It falls back to
 * defaults when the file is missing or unreadable. Reads and writes go through one TaskMutex, so
 * this instance's file accesses do not overlap. SetDefault replaces the defaults used for new
 * files and absent sections.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Types;
using JALNOBEX.Utilities.Tasks;

#pragma warning disable 1573, 1591

namespace JALNOBEX.Common.Net
{
    public class NetworkSettingsFile : TenantInstance<NetworkSettingsFile>
    {
        private TaskMutex taskMutex = new TaskMutex();

        /// <summary>
        /// Cached settings; once Get or Save sets them, Get no longer reads the file.
        /// </summary>
        private Types.NetworkSettings networkSettings;
        /// <summary>
        /// Built lazily by GetDefault, or replaced by SetDefault.
        /// </summary>
        private Types.NetworkSettings networkSettingsDefault;

        public string FilePath { get; protected set; }

        public NetworkSettingsFile()
            : this(null)
        {
        }

        public NetworkSettingsFile(string filePath)
            : base("Common.NetworkSettings")
        {
            // A null or empty path selects network-settings.xml in the tenant's data folder.
            if (string.IsNullOrEmpty(filePath))
                FilePath = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.Data, "network-settings.xml");
            else
                FilePath = filePath;
        }

        public async Task Save(Types.NetworkSettings networkSettings)
        {
            try
            {
                Logger.Info(string.Format("Saving network settings xml file. Settings:{0}{1}", Environment.NewLine, networkSettings.ToJson()));

                //
                // Create settings directory if doesn't exist
                var path = Path.GetDirectoryName(FilePath);
                // FillMissingValues below changes the caller's object in place, so that object
                // holds any filled sections after Save returns.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                //
                // Fill missing values
                FillMissingValues(networkSettings);

                //
                // Save into file
                await taskMutex.Lock(async () =>
                {
                    await SerializationHelper.SaveObject(networkSettings, FilePath);
                });
                Logger.Info("Saving network settings xml file. Done.");
            }
            catch (Exception e)
            {
                // Any failure, including creating the folder, is logged and rethrown as
                // ApplicationException, and the cache below is left unchanged.
                Logger.Error("Saving network settings xml file. ", e);

                throw new ApplicationException(string.Format("Failed to save network settings xml file. {0}", e.Message), e);
            }

            //
            // Cache the saved object
            this.networkSettings = networkSettings;
        }

        public async Task<Types.NetworkSettings> Get()
        {
            // No check is made for changes to the file made elsewhere once the cache is set.
            if (networkSettings == null)
            {
                Logger.Info("Reading network settings xml file...");

                var createDefaultSettings = false;
                if (File.Exists(FilePath))
                {
                    try
                    {
                        await taskMutex.Lock(async () =>
                        {
                            // The cache is assigned here; if a later step in this try throws, the
                            // catch below replaces it with defaults.
                            networkSettings = await SerializationHelper.ReadObject<Types.NetworkSettings>(FilePath);
                        });

                        // True means some sections were absent, so the completed settings are
                        // written back. A failed rewrite only logs a warning, and the read values
                        // stay in use.
                        if (FillMissingValues(networkSettings))
                        {
                            try
                            {
                                await Save(networkSettings);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn("Failed to rewrite network settings xml file. The read settings will be used. ", e);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        createDefaultSettings = true;

                        Logger.Warn("Failed to read network settings xml file. The default settings will be used. ", e);
                    }
                }
                else
                {
                    createDefaultSettings = true;
                    Logger.Info("Creating network settings xml file with the default settings.");
                }

                // The defaults are cached before saving. If this Save throws, the exception leaves
                // Get, but later calls return the cached defaults without trying the file again.
                if (createDefaultSettings)
                {
                    Logger.Info("Reading network settings xml file. Creating default settings.");
                    networkSettings = GetDefault();
                    await Save(networkSettings);
                }

                Logger.Info("Reading network settings xml file. Done.");
            }

            return networkSettings;
        }

        /// <summary>
        /// Returns true only when Http, Https or Streaming is null. Null sections then take the
        /// default object's own instances, which are shared rather than copied. Zero ports in
        /// present sections become 80, 443 (which also enables the self-signed certificate) or 554.
        /// E.g. Http {Port 0} with Https null gives Http.Port 80, the default's Https and true.
        /// With all three sections present, zero ports stay as they are.
        /// </summary>
        private bool FillMissingValues(Types.NetworkSettings networkSettings)
        {
            var result = false;

            if ((networkSettings.Http == null) || (networkSettings.Https == null) || (networkSettings.Streaming == null))
            {
                var defaultNetworkSettings = GetDefault();

                if (networkSettings.Http == null)
                    networkSettings.Http = defaultNetworkSettings.Http;
                else if (networkSettings.Http.Port == 0)
                    networkSettings.Http.Port = 80;

                if (networkSettings.Https == null)
                    networkSettings.Https = defaultNetworkSettings.Https;
                else if (networkSettings.Https.Port == 0)
                {
                    networkSettings.Https.Port = 443;
                    networkSettings.Https.UseSelfSignedCertificate = true;
                }

                if (networkSettings.Streaming == null)
                    networkSettings.Streaming = defaultNetworkSettings.Streaming;
                else if (networkSettings.Streaming.Rtsp.Port == 0)
                    networkSettings.Streaming.Rtsp.Port = 554;

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Defaults: HTTP and HTTPS mode, HTTP 80, HTTPS 443 with a self-signed certificate, and
        /// RTSP 554.
        /// </summary>
        private Types.NetworkSettings GetDefault()
        {
            if (networkSettingsDefault == null)
                networkSettingsDefault = new Types.NetworkSettings()
                {
                    Mode = TransportMode.HttpAndHttps,
                    Http = new Types.Http() { Port = 80 },
                    Https = new Https() { Port = 443, UseSelfSignedCertificate = true },
                    Streaming = new Streaming() { Rtsp = new Rtsp() { Port = 554 } }
                };

            return networkSettingsDefault;
        }

        /// <summary>
        /// The given object is first completed from the current defaults and then becomes the
        /// default. The cached settings are not touched, so the change only affects later fallbacks
        /// and sections filled from then on.
        /// </summary>
        public void SetDefault(Types.NetworkSettings networkSettings)
        {
            if (networkSettings == null)
                throw new ArgumentNullException("networkSettings");

            FillMissingValues(networkSettings);

            networkSettingsDefault = networkSettings;
        }
    }
}
