using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace JALNOBEX.NVR.DAL.Configuration
{
    /// <summary>
    /// Registers the SQLite provider that the model of NVRConfigurationEntities names
    /// (System.Data.SQLite.EF6); Entity Framework finds this class beside the context. The
    /// netstandard SQLite connection does not name its factory, so it is resolved here.
    /// </summary>
    public class NvrDbConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public NvrDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
