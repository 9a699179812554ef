using JALNOBEX.Log;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Base of the per-tenant singletons: Instance is the one object of T in the current tenant,
    /// the same one TenantLocator.Resolve&lt;T&gt;() returns, and Logger writes under the category
    /// given to the constructor.
    /// </summary>
    public abstract class TenantInstance<T> where T : class
    {
        public static T Instance
        {
            get { return TenantLocator.Resolve<T>(); }
        }

        protected ILogger Logger { get; private set; }

        protected TenantInstance(string logCategory)
        {
            Logger = TenantLocator.ResolveLog(logCategory ?? typeof(T).FullName);
        }
    }
}
