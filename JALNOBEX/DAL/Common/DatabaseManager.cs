using System;
using System.Data.SQLite;
using System.Threading.Tasks;
using JALNOBEX.Application;
using JALNOBEX.Common;

namespace JALNOBEX.DAL.Common
{
	/// <summary>
	/// Per-tenant access to a database file as a whole: its SystemInfo record and plain SQL
	/// scripts; subclasses check the stored system name and seed their own data.
	/// </summary>
	public abstract class DatabaseManager<T> : TenantInstance<T> where T : class
	{
		protected DatabaseManager(string logCategory) : base(logCategory)
		{
		}

		public Task<SystemInfo> GetSystemInfo()
		{
			return GetSystemInfo(DatabaseFile.Instance.FilePath);
		}

		public async Task<SystemInfo> GetSystemInfo(string filePath)
		{
			SystemInfo systemInfo = null;
			using (var connection = new SQLiteConnection(DatabaseFile.GetConnectionString(filePath)))
			{
				await connection.OpenAsync();
				using (var command = new SQLiteCommand("SELECT Id, Name, Version, SystemVersion, LastUpdateTime FROM SystemInfo", connection))
				using (var reader = await command.ExecuteReaderAsync())
				{
					if (reader.Read())
					{
						systemInfo = new SystemInfo
						{
							Id = Guid.Parse((string)reader["Id"]),
							Name = reader["Name"] as string,
							DBVersion = new Version((string)reader["Version"]),
							SystemVersion = new Version((string)reader["SystemVersion"]),
							LastUpdateTime = Convert.ToDateTime(reader["LastUpdateTime"]),
							SystemUniqueId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId
						};
					}
				}

				ValidateSystemName(systemInfo, connection);
			}
			return systemInfo;
		}

		public async Task<Version> GetDBVersion()
		{
			return (await GetSystemInfo())?.DBVersion;
		}

		/// <summary>
		/// Called with the record just read (null when the table is empty) and its open connection.
		/// </summary>
		protected abstract void ValidateSystemName(SystemInfo systemInfo, SQLiteConnection connection);

		/// <summary>
		/// Seeds the data a new database needs; the common tables need no rows of their own.
		/// </summary>
		protected virtual Task InitializeData()
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// Runs a script of one or more statements on the given file in one transaction.
		/// </summary>
		protected void ExecuteSql(string filePath, string sql)
		{
			using (var provider = new SqliteProvider(DatabaseFile.GetConnectionString(filePath)))
			{
				provider.BeginTransaction();
				provider.ExecuteNonQuery(sql);
				provider.CommitTransaction();
			}
		}
	}
}
