using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using FluentMigrator;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Announcers;
using FluentMigrator.Runner.Initialization;
using FluentMigrator.Runner.Processors.SQLite;
using Microsoft.Extensions.DependencyInjection;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;
namespace JALNOBEX.DAL.Common
{
	public class TransactionRollbackException : Exception
	{
		public TransactionRollbackException(Exception innerException) : base("The transaction is being rolled back.", innerException)
		{
		}
	}
}
namespace JALNOBEX.DAL.Common.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (Resources.resourceMan == null)
				{
					Resources.resourceMan = new ResourceManager("JALNOBEX.DAL.Common.Properties.Resources", typeof(Resources).Assembly);
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
namespace JALNOBEX.DAL.Common.Migration
{
	public abstract class MigrationBase : FluentMigrator.Migration
	{
		protected abstract Version Version { get; }

		public abstract void MigrateUp(MigrationHelper helper);

		public virtual void MigrateDown(MigrationHelper helper) { throw new NotImplementedException(); }

		public sealed override void Up()
		{
			if (Version == null)
			{
				throw new Exception("Null version in migration class");
			}
			using (MigrationHelper migrationHelper = new MigrationHelper(base.ConnectionString))
			{
				if (ShouldRun(Version))
				{
					Logger.Write(LogLevel.Debug, string.Format("Migratig to version {0}", Version));
					try
					{
						migrationHelper.BeginTransaction();
						MigrateUp(migrationHelper);
						migrationHelper.CommitTransaction();
						base.Update.Table("SystemInfo").Set(new
						{
							Version = Version.ToString()
						}).Where(new
						{
							Id = "00000000-0000-0000-0000-000000000001"
						});
					}
					catch (Exception ex)
					{
						Logger.Write(LogLevel.Error, string.Format("Migration to version {0} failed: {1}. Transaction rollback", Version, ex.Message));
						migrationHelper.RollbackTransaction();
						throw;
					}
				}
			}
		}

		public sealed override void Down()
		{
		}

		protected void AbortMigrations()
		{
			this.AbortMigrations(string.Empty);
		}

		protected void AbortMigrations(string reason)
		{
			throw new BreakingChangeException(Version);
		}

		private bool ShouldRun(Version migrationVersion)
		{
			Version version = null;
			using (MigrationHelper migrationHelper = new MigrationHelper(base.ConnectionString))
			{
				version = migrationHelper.GetDatabaseVersion();
			}
			if (version == null)
			{
				throw new Exception(string.Format("Unable to determine if migration should be executed. Current database version is unavailable. (Version {0})", Version));
			}
			return version < migrationVersion;
		}

		protected ILogger Logger = TenantLocator.ResolveLog("DAL.Common");
	}

	internal class BreakingChangeException : Exception
	{
		public Version ToVersion
		{
			get;
			set;
		}

		public BreakingChangeException(Version toVersion) : base(string.Format("Migration to version {0} is not supported.", toVersion))
		{
			this.ToVersion = toVersion;
		}
	}

	public class MigrationManager
	{
		public MigrationManager(string databaseFileName, string migrationsAssemblyName)
		{
			this.databaseFileName = databaseFileName;
			this.migrationsAssemblyName = migrationsAssemblyName;
		}

		public bool MigrateUp()
		{
			logger.Write(LogLevel.Debug, string.Format("Database migration started. Database file: {0}, Migration assembly: {1}", this.databaseFileName, this.migrationsAssemblyName));
			string lockedDatabaseFileName = string.Empty;
			string tempDatabaseFileName = string.Empty;
			if (!File.Exists(this.databaseFileName))
			{
				throw new FileNotFoundException(string.Format("Database file '{0}' was not found.", this.databaseFileName));
			}
			if (!File.Exists(this.migrationsAssemblyName))
			{
				throw new FileNotFoundException(string.Format("Database migration file '{0}' was not found.", this.migrationsAssemblyName));
			}
			bool result;
			try
			{
				DatabaseFile.Instance.RunCheckpoint();
				lockedDatabaseFileName = Path.ChangeExtension(this.databaseFileName, "locked.db");
				DatabaseFile.Rename(this.databaseFileName, lockedDatabaseFileName);
				tempDatabaseFileName = Path.Combine(Path.GetDirectoryName(lockedDatabaseFileName), "Migration.Temp.db");
				if (!DatabaseFile.Copy(lockedDatabaseFileName, tempDatabaseFileName, true))
				{
					throw new Exception("Copying database to temporary migration file failed.");
				}
				Version databaseVersion;
				using (MigrationHelper migrationHelper = new MigrationHelper(DatabaseFile.GetConnectionString(tempDatabaseFileName)))
				{
					databaseVersion = migrationHelper.GetDatabaseVersion();
					logger.Write(LogLevel.Debug, string.Format("Current database version:{0}", databaseVersion));
				}
				Migrator migrator = new Migrator(DatabaseFile.GetConnectionString(tempDatabaseFileName), this.migrationsAssemblyName);
				migrator.Migrate(delegate(IMigrationRunner runner)
				{
					runner.MigrateUp();
				});
				DatabaseFile.Rename(lockedDatabaseFileName, DatabaseFile.GetBackupDatabaseName(this.databaseFileName, databaseVersion));
				if (!DatabaseFile.Rename(tempDatabaseFileName, this.databaseFileName))
				{
					throw new Exception(string.Format("Renaming temporary migration file to {0} failed.", this.databaseFileName));
				}
				logger.Write(LogLevel.Debug, "Migration completed.");
				result = true;
			}
			catch (BreakingChangeException ex)
			{
				logger.Write(LogLevel.Debug, ex.Message);
				result = false;
			}
			catch (Exception ex2)
			{
				logger.Write(ex2, "Migration error. Aborting.");
				result = false;
			}
			finally
			{
				if (File.Exists(lockedDatabaseFileName))
				{
					DatabaseFile.Rename(lockedDatabaseFileName, this.databaseFileName);
				}
				if (File.Exists(tempDatabaseFileName))
				{
					File.Delete(tempDatabaseFileName);
				}
			}
			return result;
		}

		private readonly string databaseFileName;

		private readonly string migrationsAssemblyName;

		private ILogger logger = TenantLocator.ResolveLog("DAL.Common");
	}

	public class Migrator
	{
		private readonly string connectionString;

		private readonly string assemblyName;

		public Migrator(string connectionString, string assemblyName)
		{
			this.connectionString = connectionString;
			this.assemblyName = assemblyName;
		}

		public void Migrate(Action<IMigrationRunner> runnerAction)
		{
			// FluentMigrator 7 builds its runner from a service collection instead of a processor factory and announcer.
			// Its transaction around each migration is deferred (ReadCommitted gives BEGIN, not BEGIN IMMEDIATE), so the
			// migration's own MigrationHelper connection can still write while the migration runs.
			Assembly assembly = Assembly.LoadFrom(this.assemblyName);
			string runnerConnectionString = this.connectionString + ";Default IsolationLevel=ReadCommitted";
			using (ServiceProvider services = new ServiceCollection().AddFluentMigratorCore()
				.ConfigureRunner(rb => rb.AddSQLite().WithGlobalConnectionString(runnerConnectionString).ScanIn(assembly).For.Migrations())
				.BuildServiceProvider(false))
			using (IServiceScope scope = services.CreateScope())
			{
				runnerAction(scope.ServiceProvider.GetRequiredService<IMigrationRunner>());
			}
		}

		protected static ILogger Logger = TenantLocator.ResolveLog("DAL.Migrations");

		private class MigrationOptions : IMigrationProcessorOptions
		{
			public bool PreviewOnly { get; set; }

			public int? Timeout { get; set; }

			public string ProviderSwitches
			{
				get
				{
					return null;
				}
			}
		}
	}
}
namespace JALNOBEX.DAL.Common
{
	public interface IDatabaseContextInitializer<TEntities> where TEntities : DbContext
	{
		TEntities Entities { get; }

		ILogger Logger { get; }

		string ConnectionString { get; }
	}

	public interface ISqlProvider : IDisposable
	{
		void BeginTransaction();

		void CommitTransaction();

		void RollbackTransaction();

		DataTable ExecuteQuery(string sql);

		int ExecuteNonQuery(string sql);

		object ExecuteScalar(string sql);
	}

	public enum IsolationLevel
	{
		ReadCommitted = 4096,

		Serializable = 1048576
	}

	public delegate void TransactionCommitted(bool isOwner);
}
