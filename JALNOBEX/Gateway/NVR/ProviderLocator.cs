/*
 * Locates provider implementations through MEF: the constructor loads a directory catalog of
 * provider assemblies and fails when it finds none. For each requested contract type a
 * ProviderFactory imports every matching BaseProviderFactory from that catalog; CreateProvider
 * caches that factory per type and picks the one whose model table holds the requested id, while
 * GetProviderModels composes a throwaway factory to list model info. Compositions are serialized
 * by one lock shared by all contract types.
 */
namespace JALNOBEX.Gateway.NVR
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Common;
    using Gateway.Providers.Contract;
    using Log;

    /// <summary>
    /// Importing corrent drivers (MEF)
    /// </summary>
    public class ProviderLocator : TenantInstance<ProviderLocator>
    {
        /// <summary>
        /// Every container composed by this locator reads from this one catalog.
        /// </summary>
        private AggregateCatalog catalog = new AggregateCatalog();

        /// <summary>
        /// Multi version providers support
        /// </summary>
        private ConcurrentDictionary<Type, object> factoryCash = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Import runs here, so a missing or broken provider folder makes construction throw.
        /// </summary>
        public ProviderLocator():base("NVR.Provider")
        {
            Import();
        }

        /// <summary>
        /// Import all modules and drivers
        /// </summary>
        void Import()
        {
            // Get the current Application path and set the path to our Strategy library folder
            try
            {
                // Providers are looked up in a "Providers" subfolder beside the calling assembly,
                // and only files matching JALNOBEX.Provider.*.dll are loaded.
                string codePath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location) + @"\Providers";
                
                catalog.Catalogs.Add(new DirectoryCatalog(codePath, "JALNOBEX.Provider.*.dll"));
                // This plain Exception is not caught by the handlers below, so it leaves the
                // constructor unchanged.
                if (catalog.Parts == null || !catalog.Parts.Any())
                {
                    // raise
                    throw new Exception("ProviderLocator - Import, Error cannot find any provider");
                }
            }
            catch (TargetInvocationException reTh)
            {
                string error;
                // Looks two levels down for a type-load failure and reports only its first loader
                // message, otherwise the outer message.
                if (reTh.InnerException?.InnerException is ReflectionTypeLoadException inTh)
                   
                    error = inTh.LoaderExceptions.FirstOrDefault()?.Message;
                else
                    error = reTh.Message;

                throw new Exception($"ProviderLocator - Import, Error {error}", reTh);
            }
            catch (ReflectionTypeLoadException th)
            {
                var sb = new System.Text.StringBuilder();
                // Joins every loader message, one per line, falling back to the exception's own
                // message when there are none.
                if (th.LoaderExceptions == null || !th.LoaderExceptions.Any())
                    sb.Append(th.Message);
                else
                    foreach (var ex in th.LoaderExceptions)
                    {
                        sb.Append(ex.Message + Environment.NewLine);
                    }
                throw new Exception($"ProviderLocator - Import, Error {sb}", th);
            }
        }

        /// <summary>
        /// Builds a fresh container and factory for each call instead of using the cache, disposing
        /// the container once the model list is read; any failure is rethrown as
        /// DllNotFoundException naming the provider path.
        /// </summary>
        public List<ModelInfo> GetProviderModels<T>()
        {
            try
            {
                
                var container = new CompositionContainer(catalog);
                var factory = new ProviderFactory<T>(container, logger: Logger);
                var info = factory.GetProviderModels();
                container.Dispose();
                return info ;                
            }
            catch (Exception ex)
            {
                string dllsCodePath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location) + @"\Providers";
                throw new DllNotFoundException($"Fail to load provider - {typeof(T).ToString()} , path={dllsCodePath}", ex);
            }
        }


        /// <summary>
        /// GetOrAdd keeps one ProviderFactory per contract type, so composition happens once per
        /// type; under a race the builder may run more than once, but only one result is stored and
        /// used.
        /// </summary>
        public T CreateProvider<T>(Guid id)
        {
            return ((ProviderFactory<T>)factoryCash.GetOrAdd(typeof(T), t =>
                                                          new ProviderFactory<T>(new CompositionContainer(catalog),
                                                          Logger))).CreateProvider(id);
        }

       


        /// <summary>
        // Create a Provider object from DLL
        /// </summary>
        class ProviderFactory<T> : ProviderFactory
        {
            private ILogger logger;

            /// <summary>
            /// Filled by ComposeParts with every exported factory for contract T.
            /// </summary>
            [ImportMany]private IEnumerable<BaseProviderFactory<T>> factorys { get; set; }

            public ProviderFactory(CompositionContainer container, ILogger logger)
            {
                this.logger = logger;
                if (container == null)
                {
                    throw new DllNotFoundException("ProviderFactory : Provider Not found ");
                }

                // The lock is static in the non-generic base, so it is one object for all T; a
                // static field in the generic class would exist separately for each T.
                lock (locker)
                    container.ComposeParts(this);
            }

            /// <summary>
            /// Read all models info
            /// </summary>
            /// <returns></returns>
            public List<ModelInfo> GetProviderModels()
            {
                // Flattens every factory's model table into one list; a model exported by two
                // factories appears twice.
                var modelInfos = new List<ModelInfo>();
                foreach (var factory in factorys)
                    foreach (var  info in factory.Models)
                        modelInfos.Add(info.Value);                   
                return modelInfos;
            }

            public T CreateProvider(Guid id)
            {
                // The first factory whose models contain the id wins.
                var factory = factorys.Where(drv => drv.Models.ContainsKey(id)).FirstOrDefault();
                if (factory == null)
                    throw new KeyNotFoundException($"ProviderLocator.CreateProvider - {typeof(T)} Invalid model id {id}");
                var redirectId = factory.Models[id].RedirectId;
                // A redirect only changes which factory builds the provider; ProviderCreate still
                // receives the original id, and the redirect target must appear in some factory's
                // model table.
                if (redirectId != null && redirectId != Guid.Empty)
                {
                    factory = factorys.Where(drv => drv.Models.ContainsKey(redirectId)).FirstOrDefault();
                    if (factory == null)
                        throw new KeyNotFoundException($"ProviderLocator.CreateProvider - {typeof(T)} Invalid Redirect model id {id}");
                }
                return factory.ProviderCreate(id, logger);

              
            }
        }
        class ProviderFactory
        {
            protected static readonly object locker = new object();
        }
    }
}
