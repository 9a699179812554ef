/*
 * Supplies the entities, logger and connection string for the generic DatabaseContext, creating
 * one logging-enabled NVRConfigurationEntities per instance.
 */
using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class NvrDatabaseContext : IDatabaseContextInitializer<NVRConfigurationEntities>
    {
        #region Declaration
        /// <summary>
        /// Created together with the instance, with SQL logging requested and DatabaseFile's
        /// current connection string.
        /// </summary>
        private NVRConfigurationEntities entities = new NVRConfigurationEntities(true);
        private ILogger logger = TenantLocator.ResolveLog("NVR.DAL.DatabaseContext");
        /// <summary>
        /// This is the plain SQLite string, not the entity connection string the entities were
        /// built with.
        /// </summary>
        private string connectionString = DatabaseFile.Instance.GetConnectionString();
        #endregion // Declaration

        #region Properties
        public NVRConfigurationEntities Entities
        {
            get
            {
                return this.entities;
            }
        }
        public ILogger Logger
        {
            get
            {
                return this.logger;
            }
        }
        public string ConnectionString
        {
            get
            {
                return this.connectionString;
            }
        }
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Both factories pass this class as the type argument to the DatabaseContext methods of
        /// the same name, so callers need not name the initializer type.
        /// </summary>
        public static DatabaseContext<NVRConfigurationEntities> CreateNew()
        {
            return DatabaseContext<NVRConfigurationEntities>.CreateNew<NvrDatabaseContext>();
        }

        public static DatabaseContext<NVRConfigurationEntities> Get()
        {
            return DatabaseContext<NVRConfigurationEntities>.Get<NvrDatabaseContext>();
        }
        #endregion // Methods
    }
}
