using System;
using System.IO;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR.Types;
using Xunit;

namespace JALNOBEX.Tests.Gateway
{
    /// <summary>
    /// ProviderLocator reads the Providers folder beside JALNOBEX.dll through MEF. The tests put
    /// the built ONVIF plug-in (dll and .data model list) there, or leave the folder empty, and
    /// build a locator each time; BaseGateway.CreateDeviceHandler reaches the provider through it.
    /// They share that one folder, so they run one after another.
    /// </summary>
    [Collection(ProvidersFolder.Name)]
    public class ProviderLocatorTests : IDisposable
    {
        private const string PluginName = "JALNOBEX.Provider.ONVIF";

        public ProviderLocatorTests()
        {
            ProvidersFolder.Empty();
        }

        public void Dispose()
        {
            ProvidersFolder.Empty();
        }

        [Fact]
        public void FindsTheOnvifFactoriesInTheProvidersFolder()
        {
            PutPlugin();

            var locator = new ProviderLocator();

            var models = locator.GetProviderModels<IDeviceProvider>();
            var onvif = Assert.Single(models, m => m.Id == ProviderIdentifier.Onvif);
            Assert.Equal("ONVIF", onvif.Name);
            Assert.EndsWith(PluginName + ".dll", onvif.FileName);

            Assert.Contains(locator.GetProviderModels<IPTZProvider>(), m => m.Id == ProviderIdentifier.Onvif);
            Assert.Contains(locator.GetProviderModels<IEventProvider>(), m => m.Id == ProviderIdentifier.Onvif);

            var provider = locator.CreateProvider<IDeviceProvider>(ProviderIdentifier.Onvif);
            Assert.Equal("JALNOBEX.Provider.ONVIF.ONVIFDeviceProvider", provider.GetType().FullName);
            Assert.Equal(PluginName, provider.GetType().Assembly.GetName().Name);
        }

        [Fact]
        public void UnknownModelIdIsRefusedByTheFactory()
        {
            PutPlugin();

            var locator = new ProviderLocator();
            var id = Guid.NewGuid();

            var ex = Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => locator.CreateProvider<IDeviceProvider>(id));
            Assert.Contains("Invalid model id " + id, ex.Message);
        }

        [Fact]
        public async System.Threading.Tasks.Task GatewayDeviceHandlerReachesTheOnvifProviderThroughTheLocator()
        {
            PutPlugin();
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var closedPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var connectionData = new JALNOBEX.Common.Types.ConnectionData(new JALNOBEX.Common.Types.EndPoint(false, "127.0.0.1", closedPort), "admin", "admin");

            // Nothing listens on the port, so the ONVIF provider the locator created fails to
            // reach the device, and the gateway disposes the handler and rethrows.
            var ex = await Assert.ThrowsAnyAsync<Exception>(() => new BaseGateway().CreateDeviceHandler(connectionData, ProviderIdentifier.Onvif));

            Assert.Contains("JALNOBEX.Provider.ONVIF.ONVIFDeviceProvider.Initialize", ex.StackTrace);
        }

        [Fact]
        public void FolderWithoutProvidersFailsWithItsOwnMessage()
        {
            var ex = Assert.ThrowsAny<Exception>(() => new ProviderLocator());

            Assert.Equal("ProviderLocator - Import, Error cannot find any provider", ex.Message);
        }

        /// <summary>
        /// Puts the plug-in and its model list in the Providers folder. BaseProviderFactory reads
        /// the list beside the assembly the factory was loaded from; when the test host runs the
        /// plug-in from a shadow copy, the list is put beside that copy as well.
        /// </summary>
        internal static void PutPlugin()
        {
            ProvidersFolder.Put(PluginFile(".dll"));
            ProvidersFolder.Put(PluginFile(".data"));

            var loaded = typeof(JALNOBEX.Provider.ONVIF.RTSP).Assembly.Location;
            var list = Path.ChangeExtension(loaded, ".data");
            if (!File.Exists(list))
                File.Copy(PluginFile(".data"), list);
        }

        /// <summary>
        /// The plug-in as built, found beside the test assembly (the test project references it).
        /// </summary>
        private static string PluginFile(string extension)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PluginName + extension);
            Assert.True(File.Exists(path), "Missing " + path);
            return path;
        }
    }

    /// <summary>
    /// The Providers folder exactly as ProviderLocator names it: the folder of JALNOBEX.dll plus
    /// @"\Providers" (MONO_IOMAP maps the backslash under Mono).
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ProvidersFolder
    {
        public const string Name = "Providers folder";

        public static string Path
        {
            get { return System.IO.Path.GetDirectoryName(typeof(ProviderLocator).Assembly.Location) + @"\Providers"; }
        }

        public static void Put(string file)
        {
            Directory.CreateDirectory(Path);
            File.Copy(file, System.IO.Path.Combine(Path, System.IO.Path.GetFileName(file)), true);
        }

        public static void Empty()
        {
            Directory.CreateDirectory(Path);
            foreach (var file in Directory.GetFiles(Path))
                File.Delete(file);
        }
    }
}
