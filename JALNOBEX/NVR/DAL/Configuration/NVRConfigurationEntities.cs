/*
 * Entity Framework context over the SQLite configuration database, with one DbSet per stored
 * table. Its constructors turn a plain SQLite connection string, taken from DatabaseFile or built
 * from a file path, into an entity connection string that points at the embedded model metadata,
 * and they can route the generated SQL to the verbose log. The model is database-first, so
 * code-first model building is blocked. ObjectContext, Connection and DeleteObject expose the
 * older ObjectContext API over the same context.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using JALNOBEX.DAL.Common;
using JALNOBEX.Log;
using JALNOBEX.Common;
using System.Data.Entity.Core.EntityClient;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class NVRConfigurationEntities : DbContext
    {
        /// <summary>
        /// Wraps a provider connection string with the model's metadata resources and the SQLite
        /// EF6 provider name, which an EDMX-based context needs instead of a bare SQLite string.
        /// </summary>
        private static string GetConnectionStringForEntityFramework(string connectionString)
        {
            EntityConnectionStringBuilder builder = new EntityConnectionStringBuilder
            {
                Metadata = "res://*/Configuration.NVRConfigurationModel.csdl|res://*/Configuration.NVRConfigurationModel.ssdl|res://*/Configuration.NVRConfigurationModel.msl",
                Provider = "System.Data.SQLite.EF6",
                ProviderConnectionString = connectionString
            };

            return builder.ConnectionString;
        }


        /// <summary>
        /// Field initializers run before the base constructor, so the logger is already set when
        /// HandleLogging is called from either constructor.
        /// </summary>
        private ILogger logger = TenantLocator.ResolveLog("NVR.DAL.SQL");

        public NVRConfigurationEntities(bool includeLogging)
            : base(GetConnectionStringForEntityFramework(DatabaseFile.Instance.GetConnectionString()))
        {
            HandleLogging(includeLogging);
        }

        private void HandleLogging(bool includeLogging)
        {
            // The check runs once per context, so turning verbose logging on later does not affect
            // a context that already exists.
            if (includeLogging && logger.IsEnabledFor(LogLevel.Verbose))
            {
                Database.Log = (message) => { logger.Verbose(message); };
            }
        }

        public NVRConfigurationEntities(bool includeLogging, string databaseFile)
            : base(GetConnectionStringForEntityFramework(GetConnectionString(databaseFile)))
        {
            HandleLogging(includeLogging);
        }

        /// <summary>
        /// Builds the plain SQLite string. For example, a path data.db gives Data Source="data.db";
        /// Version=3, followed by the password, foreign keys turned on and pooling of at most 100
        /// connections. Quoting the path lets it hold spaces or semicolons.
        /// </summary>
        public static string GetConnectionString(string filePath)
        {
            string password = "<DATABASE_PASSWORD>";
            string format = string.Format("Data Source=\"{0}\"; Version=3; Password={1}; Foreign Keys=True; Pooling=true; Max Pool Size=100", filePath, password);
            return format;
        }

        public ObjectContext ObjectContext
        {
            get
            {
                return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext;
            }
        }
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                return this.ObjectContext.Connection;
            }
        }

        public void DeleteObject(object entity)
        {
            this.ObjectContext.DeleteObject(entity);
        }

        /// <summary>
        /// Looks up the named connection string in the application configuration instead of
        /// DatabaseFile, and sets up no SQL logging.
        /// </summary>
        public NVRConfigurationEntities()
            : base("name=NVRConfigurationEntities")
        {
        }

        /// <summary>
        /// Throwing here stops Entity Framework from building a model from the classes; the model
        /// must come from the metadata files named in the connection string.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<PTZNode> PTZNode { get; set; }
        public virtual DbSet<RecordingVolumes> RecordingVolumes { get; set; }
        public virtual DbSet<SerialPort> SerialPort { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<DeviceOptions> DeviceOptions { get; set; }
        public virtual DbSet<AudioOutput> AudioOutput { get; set; }
        public virtual DbSet<AudioSourceConfiguration> AudioSourceConfiguration { get; set; }
        public virtual DbSet<AudioOutputConfiguration> AudioOutputConfiguration { get; set; }
        public virtual DbSet<DigitalIO> DigitalIO { get; set; }
        public virtual DbSet<GeneralData> GeneralData { get; set; }
        public virtual DbSet<AudioSource> AudioSource { get; set; }
        public virtual DbSet<VideoSource> VideoSource { get; set; }
        public virtual DbSet<Track> Track { get; set; }
        public virtual DbSet<Recording> Recording { get; set; }
        public virtual DbSet<RecordingPlan> RecordingPlan { get; set; }
        public virtual DbSet<Schedule> Schedule { get; set; }
        public virtual DbSet<Device> Device { get; set; }
        public virtual DbSet<SystemInfo> SystemInfo { get; set; }
        public virtual DbSet<VideoEncoderConfiguration> VideoEncoderConfiguration { get; set; }
        public virtual DbSet<ClusterServer> ClusterServer { get; set; }
        public virtual DbSet<AudioDecoderConfiguration> AudioDecoderConfiguration { get; set; }
        public virtual DbSet<AudioEncoderConfiguration> AudioEncoderConfiguration { get; set; }
        public virtual DbSet<Profile> Profile { get; set; }
        public virtual DbSet<VideoSourceConfiguration> VideoSourceConfiguration { get; set; }
        public virtual DbSet<Rule> Rule { get; set; }
    }
}
