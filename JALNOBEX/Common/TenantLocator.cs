using System;
using System.Collections.Concurrent;
using System.Threading;
using JALNOBEX.Log;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Per-tenant service locator. Each tenant has its own store of instances: Register puts an
    /// instance in it, Resolve returns the registered one or, for a class with a public
    /// parameterless constructor that nobody registered, creates one on first use and keeps it, so
    /// every later Resolve of that type in the same tenant gets the same instance.
    /// </summary>
    public static class TenantLocator
    {
        private static readonly ConcurrentDictionary<Guid, TenantStore> tenants = new ConcurrentDictionary<Guid, TenantStore>();

        private static readonly AsyncLocal<Guid> currentTenant = new AsyncLocal<Guid>();

        /// <summary>
        /// When false, every caller shares the single tenant Guid.Empty.
        /// </summary>
        public static bool IsMultiTenant { get; set; }

        /// <summary>
        /// The tenant of the current call flow; it flows with async calls and threads started from
        /// it. Always Guid.Empty when not multi-tenant.
        /// </summary>
        public static Guid TenantId
        {
            get { return IsMultiTenant ? currentTenant.Value : Guid.Empty; }
            set { currentTenant.Value = value; }
        }

        private static TenantStore Store
        {
            get { return tenants.GetOrAdd(TenantId, id => new TenantStore()); }
        }

        /// <summary>
        /// Registers the instance for T in the current tenant, replacing any earlier one, and
        /// returns it.
        /// </summary>
        public static T Register<T>(T instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            Store.Types[typeof(T)] = new Lazy<object>(() => instance);
            return instance;
        }

        /// <summary>
        /// Returns the instance registered for T in the current tenant; when none is, creates one
        /// with T's public parameterless constructor, once, and keeps it.
        /// </summary>
        public static T Resolve<T>()
        {
            var entry = Store.Types.GetOrAdd(typeof(T), type => new Lazy<object>(() => Create(type), LazyThreadSafetyMode.ExecutionAndPublication));
            try
            {
                return (T)entry.Value;
            }
            catch
            {
                // A failed construction is not kept, so the next Resolve tries again.
                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<Type, Lazy<object>>>)Store.Types)
                    .Remove(new System.Collections.Generic.KeyValuePair<Type, Lazy<object>>(typeof(T), entry));
                throw;
            }
        }

        /// <summary>
        /// Returns the instance kept under name in the current tenant, creating it with factory
        /// (given the name) on first use.
        /// </summary>
        public static T Resolve<T>(string name, Func<string, T> factory)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (factory == null)
                throw new ArgumentNullException(nameof(factory));

            var entry = Store.Named.GetOrAdd(name, n => new Lazy<object>(() => factory(n), LazyThreadSafetyMode.ExecutionAndPublication));
            return (T)entry.Value;
        }

        /// <summary>
        /// A logger of the given category, written through the tenant's LoggerManager (log4net).
        /// </summary>
        public static ILogger ResolveLog(string name)
        {
            return Resolve<LoggerManager>().GetLogger(name);
        }

        private static object Create(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
                throw new InvalidOperationException($"TenantLocator: no instance of {type.FullName} is registered for tenant '{TenantId}' and it cannot be created without arguments.");

            try
            {
                return Activator.CreateInstance(type);
            }
            catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private class TenantStore
        {
            public readonly ConcurrentDictionary<Type, Lazy<object>> Types = new ConcurrentDictionary<Type, Lazy<object>>();
            public readonly ConcurrentDictionary<string, Lazy<object>> Named = new ConcurrentDictionary<string, Lazy<object>>();
        }
    }
}
