/*
 * Wraps one SQLite connection that is opened in the constructor and closed in Dispose. Statements
 * run through CreateCommand, which attaches whatever transaction is currently open. Dispose rolls
 * back any uncommitted transaction, so if a script throws between BeginTransaction and
 * CommitTransaction, as in DatabaseManager.ExecuteSql, its changes are discarded.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace JALNOBEX.DAL.Common
{
	/// <summary>
	/// Runs plain SQL statements on one open SQLite connection; statements take part in the
	/// transaction begun by BeginTransaction until it is committed or rolled back.
	/// </summary>
	public class SqliteProvider : ISqlProvider
	{
		private readonly SQLiteConnection connection;
		/// <summary>
		/// This is null whenever no transaction is open.
		/// </summary>
		private SQLiteTransaction transaction;

		public SqliteProvider(string connectionString)
		{
			this.connection = new SQLiteConnection(connectionString);
			this.connection.Open();
		}

		public void BeginTransaction()
		{
			this.transaction = this.connection.BeginTransaction();
		}

		public void CommitTransaction()
		{
			// Committing with no open transaction does nothing.
			if (this.transaction == null) return;
			this.transaction.Commit();
			this.transaction.Dispose();
			this.transaction = null;
		}

		public void RollbackTransaction()
		{
			if (this.transaction == null) return;
			this.transaction.Rollback();
			this.transaction.Dispose();
			this.transaction = null;
		}

		public DataTable ExecuteQuery(string sql)
		{
			using (SQLiteCommand command = this.CreateCommand(sql))
			using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
			{
				DataTable table = new DataTable();
				adapter.Fill(table);
				return table;
			}
		}

		public int ExecuteNonQuery(string sql)
		{
			using (SQLiteCommand command = this.CreateCommand(sql))
			{
				return command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar(string sql)
		{
			using (SQLiteCommand command = this.CreateCommand(sql))
			{
				return command.ExecuteScalar();
			}
		}

		private SQLiteCommand CreateCommand(string sql)
		{
			// With a null transaction, each statement commits on its own.
			return new SQLiteCommand(sql, this.connection, this.transaction);
		}

		public void Dispose()
		{
			this.RollbackTransaction();
			this.connection.Dispose();
		}
	}
}
