/*
 * Locates and manages one tenant's password-protected SQLite database file and the WAL side file
 * next to it. Derived types supply FilePath, and the tenant's instance is resolved through
 * TenantLocator. ChangePath redirects the directory and switches on automatic checkpointing when a
 * DatabaseContext is disposed. Static helpers build the connection string, checkpoint the WAL, and
 * copy or rename database files with unbounded retries. CreateCopy takes a snapshot while holding
 * a serializable transaction open.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Log;

namespace JALNOBEX.DAL.Common
{
	public abstract class DatabaseFile
	{
		private const string DATABASE_PASSWORD = "<database-password>";
		protected string databaseFileName = string.Empty;
		/// <summary>
		/// Defaults to the tenant's MyDocuments folder until ChangePath replaces it.
		/// </summary>
		private string databaseDirectory = JALNOBEX.Common.TenantInstance<JALNOBEX.Common.FileIO.MapPath>.Instance.Get(JALNOBEX.Common.FileIO.MapPath.SpecialFolder.MyDocuments);

		public abstract string FilePath { get; }

		/// <summary>
		/// This is static, so one ChangePath call turns it on for the whole process;
		/// DatabaseContext disposal reads it.
		/// </summary>
		internal static bool UnlockDatabaseFileAutomatically { get; set; }

		private ILogger logger = TenantLocator.ResolveLog("DAL.Common");

		protected DatabaseFile() { }

		public static DatabaseFile Instance
		{
			get
			{
				var instance = TenantLocator.Resolve<DatabaseFile>();
				// Only an instance of a derived type is returned; an object whose runtime type is
				// DatabaseFile itself raises InvalidOperationException naming the tenant.
				if (instance.GetType() == typeof(DatabaseFile))
				{
					throw new InvalidOperationException($"DatabaseFile hasn't been initialized for tenant id = '{TenantLocator.TenantId}'.");
				}
				return instance;
			}
		}

		public void ChangePath(string filePath)
		{
			var file = new FileInfo(filePath);
			// A missing file throws FileNotFoundException and leaves the current name and
			// directory unchanged.
			if (!file.Exists)
				throw new FileNotFoundException(filePath);

			databaseFileName = file.Name;
			databaseDirectory = file.DirectoryName;
			UnlockDatabaseFileAutomatically = true;
		}

		public string Directory
		{
			get { return databaseDirectory; }
		}

		public string RecoveryDirectory
		{
			get { return Path.Combine(Directory, "BackupRestore"); }
		}

		public string EventsLoggingDirectory
		{
			get { return Path.Combine(Directory, "EventsLogging"); }
		}

		public void RunCheckpoint()
		{
			RunCheckpoint(FilePath);
		}

		public static void RunCheckpoint(string filePath)
		{
			// Even this static overload resolves Instance for its logger, so it throws if no
			// derived instance is registered for the tenant.
			Instance.logger.Verbose($"Running database check-point on file '{filePath}'");
			using (var conn = new SQLiteConnection(GetConnectionString(filePath)))
			{
				conn.Open();
				using (var cmd = conn.CreateCommand())
				{
					// TRUNCATE copies all WAL frames into the main database and shrinks the -wal
					// file to zero bytes.
					cmd.CommandText = "PRAGMA wal_checkpoint(TRUNCATE)";
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}
		}

		public bool NeedToRunCheckpoint()
		{
			return NeedToRunCheckpoint(FilePath);
		}

		public static bool NeedToRunCheckpoint(string filePath)
		{
			var answer = false;
			// For example, 'C:\data\app.db' is checked through 'C:\data\app.db-wal'; a missing or
			// empty WAL file means no checkpoint is needed.
			var walFile = $"{filePath}-wal";
			if (File.Exists(walFile))
			{
				answer = (new FileInfo(walFile)).Length > 0;
			}
			Instance.logger.Verbose($"Need to run database check-point on file '{filePath}' ? {answer}");
			return answer;
		}

		public string GetConnectionString()
		{
			return GetConnectionString(FilePath);
		}

		public static string GetConnectionString(string filePath)
		{
			// The path is quoted, foreign keys are enforced and pooled connections are capped at
			// 100.
			return $"Data Source=\"{filePath}\"; Version=3; Password={DATABASE_PASSWORD}; Foreign Keys=True; Pooling=true; Max Pool Size=100";
		}

		public static string GetBackupDatabaseName(string fileName, Version version)
		{
			// Appends the version in brackets, using '[0.0]' when it is null, then the local time
			// as yyyyMMddHHmmss. For example, 'app.db' with version 2.1 gives 'app.db.[2.1].'
			// followed by 14 digits.
			return $"{fileName}.[{version ?? new Version(0, 0)}].{DateTime.Now.ToString("yyyyMMddHHmmss")}";
		}

		public bool Exists()
		{
			return File.Exists(FilePath);
		}

		public void SetPassword()
		{
			// Opens without a password and then sets the shared one.
			using (var conn = new SQLiteConnection($"data source={FilePath};Version=3;"))
			{
				conn.Open();
				conn.ChangePassword(DATABASE_PASSWORD);
				conn.Close();
			}
		}

		public void SetPasswordIfRequired()
		{
			// Any exception, for instance when the file cannot be opened this way, is discarded.
			try { SetPassword(); }
			catch { }
		}

		public static bool Copy(string sourceFileName, string destFileName, bool overwite)
		{
			var logger = TenantLocator.ResolveLog("DAL.Common");

			logger.Write(LogLevel.Debug, $"Copying database... {sourceFileName}");

			// Retries every 5 seconds with no limit while the source exists; it returns false once
			// the source disappears or when the destination exists and may not be overwritten.
			while (true)
			{
				if (!File.Exists(sourceFileName))
				{
					logger.Write(LogLevel.Error, $"Copy failed: file not found. File:{sourceFileName}");
					return false;
				}

				// This rule is checked on every attempt, so a destination that appears during the
				// retries also ends the loop.
				if (!overwite && File.Exists(destFileName))
				{
					logger.Write(LogLevel.Error, $"Copy failed: destination file exists. File:{destFileName}");
					return false;
				}

				try
				{
					File.Copy(sourceFileName, destFileName, overwite);

					logger.Write(LogLevel.Debug, $"Database copy file created. File: '{destFileName}'.");

					return true;
				}
				catch (Exception ex)
				{
					logger.Write(LogLevel.Critical, $"Database copy failed:  [{ex.Message}], retry...");
					Task.Delay(5000).Wait();
				}
			}
		}

		public static bool Rename(string sourceFileName, string destFileName)
		{
			var logger = TenantLocator.ResolveLog("DAL.Common");

			logger.Info($"Renaming database file '{sourceFileName}' to '{destFileName}'...");

			try
			{
				// Merges the WAL into the main file first, because File.Move moves only the named
				// file. A failure here is just logged and the rename still goes ahead.
				RunCheckpoint(sourceFileName);

				GC.Collect();
				System.Threading.Thread.Sleep(1000);
			}
			catch (Exception ex)
			{
				logger.Warn("Running a check point on the database failed. ", ex);
			}

			// Retries every 5 seconds without limit until the move succeeds, the source is gone or
			// the destination exists.
			while (true)
			{
				if (!File.Exists(sourceFileName))
				{
					logger.Warn($"Renaming database file '{sourceFileName}' to '{destFileName}'. Failed. File does not exists.");
					return false;
				}

				if (File.Exists(destFileName))
				{
					logger.Warn($"Renaming database file '{sourceFileName}' to '{destFileName}'. Failed. Destination file exists.");
					return false;
				}

				try
				{
					File.Move(sourceFileName, destFileName);

					logger.Info($"Renaming database file '{sourceFileName}' to '{destFileName}'. Done.");

					return true;
				}
				catch (Exception ex)
				{
					logger.Warn($"Renaming database file '{sourceFileName}' to '{destFileName}'. Failed. ", ex);
					Task.Delay(5000).Wait();
				}
			}
		}

		public async Task<string> CreateCopy()
		{
			logger.Info($"Creating a database copy for file {FilePath}...");

			// The snapshot sits next to the database and is named after it plus the local date and
			// time. For example, 'app.db' becomes 'app.db.' followed by yyyyMMdd.HHmmss.
			var snapshotFileName = $"{System.IO.Path.GetFileName(FilePath)}.{DateTime.Now.ToString("yyyyMMdd.HHmmss")}";
			var snapshotFile = Path.Combine(Path.GetDirectoryName(this.FilePath), snapshotFileName);

			// if the snapshot file exists, let's delete it
			if (File.Exists(snapshotFile))
			{
				File.Delete(snapshotFile);
				await Task.Delay(50);
			}
		
			var canLockDatabase = false;
			// Makes up to 10 attempts, and each one checkpoints first if the WAL has content.
			for (int i = 0; i < 10; i++)
			{
				if (this.NeedToRunCheckpoint())
				{
					this.RunCheckpoint();
				}

				SQLiteConnection conn = null;
				SQLiteTransaction t = null;
				try
				{
					conn = new SQLiteConnection(this.GetConnectionString());
					await conn.OpenAsync();

					// The transaction is kept open for the whole copy and committed in the finally
					// block.
					t = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);

					// another check after the connection to the database is opened
					if (this.NeedToRunCheckpoint())
					{
						await Task.Delay(50);
						continue;
					}

					// if everything has gone OK to this point, we can copy the database file
					await FileOperations.CopyFile(this.FilePath, snapshotFile);
					canLockDatabase = true;
					break;
				}
				catch (Exception ex)
				{
					// Any error ends the attempts at once and is rethrown after logging.
					logger.Warn("Could not create a snapshot of the database. ", ex);
					throw;
				}
				finally
				{
					if (t != null)
					{
						t.Commit();
					}
					if (conn != null && conn.State != System.Data.ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}

			// Reached only after all 10 attempts found the WAL non-empty.
			if (!canLockDatabase)
				throw ErrorException.CopyFileError(FilePath, snapshotFile);

			logger.Info($"Creating a database copy for file {FilePath}. Done. Copied file: '{snapshotFile}'.");

			return snapshotFile;
		}
	}
}
