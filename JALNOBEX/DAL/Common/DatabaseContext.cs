/*
 * Shares one Entity Framework context and its open connection across the calls of a logical flow.
 * The context is stored in the CallContext under "Database-ContextKey", and a reference count
 * decides when it is really closed. CreateNew opens a fresh context, remembers whichever context
 * was current and makes itself current. Get reuses the current context only while it holds an open
 * database transaction; otherwise it stacks a new one. Each Get or CreateNew must be matched by
 * one Dispose, and the last one closes the transaction and connection and makes the remembered
 * context current again. Nested Transaction objects share the single database transaction: the
 * first one owns and commits it, later ones only join, and a rollback in a joined one surfaces as
 * TransactionRollbackException.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SQLite;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using JALNOBEX.Log;

namespace JALNOBEX.DAL.Common
{
	public class DatabaseContext<TEntities> : IDisposable
		where TEntities : DbContext
	{
		/// <summary>
		/// Hash-code text used only to tell contexts apart in log messages.
		/// </summary>
		private readonly string traceName;
		/// <summary>
		/// Number of outstanding callers that still have to Dispose this context; it starts at 1 on
		/// creation.
		/// </summary>
		private int refCounter;
		private bool disposed;

		public TEntities Entities { get; private set; }
		/// <summary>
		/// Every Transaction object created on this context, owner and joined alike, until the
		/// owner commits or rolls back.
		/// </summary>
		private List<Transaction> transactions = new List<Transaction>();
		/// <summary>
		/// The single open database transaction. It is null when none is open, and that is what
		/// makes Get create a new context instead of sharing this one.
		/// </summary>
		private DbContextTransaction transaction;
		private object locker = new object();
		private ILogger logger = new NullLog();
		/// <summary>
		/// Context that was current on this flow before this one; it becomes current again when
		/// this one is disposed.
		/// </summary>
		private DatabaseContext<TEntities> previous;

		private DatabaseContext()
		{
			traceName = GetHashCode().ToString();
		}

		public static DatabaseContext<TEntities> CreateNew<TInitializer>() where TInitializer : IDatabaseContextInitializer<TEntities>
		{
			DatabaseContext<TEntities> dbContext = new DatabaseContext<TEntities>();
			// The count starts at 1 for the caller that receives the new context.
			Interlocked.Increment(ref dbContext.refCounter);

			// The initializer needs a public parameterless constructor; it supplies the logger,
			// the entities and the connection string used in the error message.
			TInitializer initializer = Activator.CreateInstance<TInitializer>();
			try
			{
				dbContext.logger = initializer.Logger;
				dbContext.logger.Verbose(() => $"DatabaseContext '{dbContext.traceName}' created, ref count = {dbContext.refCounter}.");

				dbContext.Entities = initializer.Entities;
				dbContext.Entities.Database.Connection.Open();
			}
			catch (Exception ex)
			{
				throw new Exception(
					$"Could not connect to database.{Environment.NewLine}ConnectionString={initializer.ConnectionString}", ex);
			}

			// Only SQLite connections get the longer timeout; other providers keep their default.
			var conn = dbContext.Entities.Database.Connection as SQLiteConnection;
			if (conn != null)
			{
				conn.DefaultTimeout = 30 * 60; // 30 minutes
			}

			// Pushes this context onto the flow, keeping the replaced one in previous.
			dbContext.previous = CallContext.LogicalGetData("Database-ContextKey") as DatabaseContext<TEntities>;
			CallContext.LogicalSetData("Database-ContextKey", dbContext);
			return dbContext;
		}

		public static DatabaseContext<TEntities> Get<Initializer>() where Initializer : IDatabaseContextInitializer<TEntities>
		{
			DatabaseContext<TEntities> dbContext = CallContext.LogicalGetData("Database-ContextKey") as DatabaseContext<TEntities>;
			// A missing or already disposed context always yields a fresh one.
			if (dbContext == null || dbContext.disposed)
			{
				dbContext = DatabaseContext<TEntities>.CreateNew<Initializer>();
			}
			else
			{
				// Without an open transaction the current context is not shared, and a new one is
				// stacked on top. The check is repeated under the lock so that a transaction begun
				// meanwhile on another thread is seen.
				if (dbContext.transaction == null)
				{
					lock (dbContext.locker)
					{
						if (dbContext.transaction == null)
						{
							dbContext = DatabaseContext<TEntities>.CreateNew<Initializer>();
							return dbContext;
						}
					}
				}
				// The caller now shares this context and must Dispose it once, which only
				// decrements the count.
				Interlocked.Increment(ref dbContext.refCounter);
				dbContext.logger.Verbose(() => $"DatabaseContext '{dbContext.traceName}' is used, ref count = {dbContext.refCounter}.");
			}
			return dbContext;
		}

		public Transaction BeginTransaction()
		{
			// Defaults to Serializable. If a transaction is already open, the new object joins it
			// and the isolation level is not used.
			return new Transaction(this, IsolationLevel.Serializable);
		}

		public Transaction BeginTransaction(IsolationLevel isolationLevel)
		{
			lock (locker)
			{
				return new Transaction(this, isolationLevel);
			}
		}

		public void Dispose()
		{
			logger.Verbose(() => $"DatabaseContext '{traceName}' IDisposable.Dispose called, ref count = {refCounter}, has transaction = {transaction != null}.");

			// Only the call that brings the count to zero disposes. For example, after CreateNew
			// and two Gets the count is 3, so the third Dispose closes everything.
			if (Interlocked.Decrement(ref refCounter) == 0)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		~DatabaseContext()
		{
			logger?.Verbose(() => $"DatabaseContext '{traceName}' distructor invoked, ref count = {refCounter}.");
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			try
			{
				if (logger != null)
				{
					logger.Verbose(() => $"DatabaseContext '{traceName}' disposed, ref count = {refCounter}.");
				}

				if (disposed)
					return;

				// When called from the finalizer, cleanup runs only if the count is already zero;
				// otherwise only the disposed flag is set.
				if (refCounter == 0 | disposing)
				{
					// Cleared first so a following Get on this flow creates a new context instead
					// of reusing this one; the context this one replaced becomes current again.
					if (CallContext.LogicalGetData("Database-ContextKey") == this)
						CallContext.LogicalSetData("Database-ContextKey", previous);
					try
					{
						// Any open transaction is disposed before the connection is closed.
						if (transaction != null) transaction.Dispose();

						if (Entities != null)
						{
							Entities.Database.Connection.Close();
							Entities.Dispose();
						}
					}
					catch (Exception ex)
					{
						if (logger != null)
						{
							logger.Notice($"Failed to dispose DatabaseContext. {ex.Message}");
							logger.Verbose($"Failed to dispose DatabaseContext '{traceName}', ref count = {refCounter}.", ex);
						}
						// The error is logged and rethrown, so disposed stays false.
						throw;
					}
				}
				disposed = true;
			}
			finally
			{
				// Once ChangePath has switched on automatic unlocking, every disposal checkpoints
				// the WAL into the main file and forces a collection. This includes a repeated
				// disposal and one from the finalizer. An explicit Dispose also waits for pending
				// finalizers.
				if (DatabaseFile.UnlockDatabaseFileAutomatically)
				{
					DatabaseFile.Instance.RunCheckpoint();
					GC.Collect();

					if (disposing)
					{
						GC.WaitForPendingFinalizers();
					}
				}
			}
		}

		/// <summary>
		/// One participant in the context's single database transaction.
		/// </summary>
		public class Transaction : IDisposable
		{
			private DatabaseContext<TEntities> context;
			private volatile bool committed;
			private bool rolledback;
			private bool disposed;
			/// <summary>
			/// Created once and rethrown on every Rollback of a joined transaction.
			/// </summary>
			private TransactionRollbackException rollbackException;

			/// <summary>
			/// True only for the Transaction that actually began the database transaction.
			/// </summary>
			public bool IsOwner { get; private set; }

			/// <summary>
			/// Callback run after the owner commits; it receives the owner's IsOwner value, which
			/// is true.
			/// </summary>
			public TransactionCommitted Committed { get; set; }

			internal Transaction(DatabaseContext<TEntities> context, IsolationLevel isolationLevel)
			{
				if (context == null) throw new ArgumentNullException(nameof(context));
				this.context = context;

				// The first Transaction on a context begins the database transaction and owns it;
				// any later one created while it is open just joins.
				if (context.transaction == null)
				{
					context.logger.Verbose(() => $"Transaction openning for DatabaseContext '{context.traceName}', ref count = {context.refCounter}");

					// The enum is cast by numeric value to the ADO.NET IsolationLevel.
					context.transaction = context.Entities.Database.BeginTransaction((System.Data.IsolationLevel)isolationLevel);
					IsOwner = true;
					context.logger.Verbose(() => $"Transaction opened for DatabaseContext '{context.traceName}', ref count = {context.refCounter}");
				}
				context.transactions.Add(this);
				context.logger.Verbose(() => $"Transaction created for DatabaseContext '{context.traceName}', ref count = {context.refCounter}, IsOwner = {IsOwner}");
			}

			public void Commit()
			{
				if (committed) return;
				context.logger.Verbose(() => $"Commit on transaction for DatabaseContext '{context.traceName}', ref count = {context.refCounter}, IsOwner = {IsOwner}");

				// A joined transaction only marks itself committed; nothing reaches the database
				// until the owner commits.
				if (!IsOwner)
				{
					committed = true;
					return;
				}

				if (committed) throw new InvalidOperationException("Cannot commit an already committed transaction");
				if (rolledback) throw new InvalidOperationException("Cannot commit an already rolledback transaction");

				lock (context.locker)
				{
					if (!committed)
					{
						// Commits the shared database transaction, then clears it so the next
						// BeginTransaction starts a new one and Get stops sharing this context.
						context.transaction.Commit();
						context.transaction = null;
						committed = true;

						// Runs every registered Committed callback, joined participants included,
						// then forgets all participants.
						foreach (var transaction in context.transactions)
						{
							if (transaction.Committed != null)
							{
								transaction.Committed(IsOwner);
							}
						}
						context.transactions.Clear();
					}
				}
			}

			public void Rollback(Exception innerException)
			{
				if (rolledback) return;
				context.logger.Verbose(() => $"Rollback on transaction for DatabaseContext '{context.traceName}', ref count = {context.refCounter}, IsOwner = {IsOwner}");

				// The owner rolls back the whole database transaction, which discards work done
				// under joined transactions too.
				if (IsOwner)
				{
					context.transaction.Rollback();
					context.transaction = null;
					context.transactions.Clear();

					rolledback = true;
				}
				else
				{
					context.logger.Verbose(() => $"Throwing TransactionRollbackException for DatabaseContext '{context.traceName}', ref count = {context.refCounter}, IsOwner = {IsOwner}.");

					// A joined transaction cannot roll back alone, so it throws to push the
					// failure up to the owner's code. innerException may be null, as when this is
					// called from Dispose.
					if (rollbackException == null) rollbackException = new TransactionRollbackException(innerException);
					throw rollbackException;
				}
			}

			public void Dispose()
			{
				try
				{
					Dispose(true);
				}
				finally
				{
					GC.SuppressFinalize(this);
				}
			}

			~Transaction()
			{
				context.logger.Notice(() => "Transaction distructor invoked. This message means the Dispose method was not invoked/called.");
				Dispose(false);
			}

			protected virtual void Dispose(bool disposing)
			{
				if (disposed) return;

				if (disposing)
				{
					// Free other state (managed objects).

					try
					{
						// Disposing without Commit or Rollback rolls back. For the owner that
						// undoes the database transaction; for a joined one it throws
						// TransactionRollbackException out of Dispose.
						if (!committed && !rolledback)
						{
							// try to rollback
							Rollback(null);
						}
					}
					catch (TransactionRollbackException)
					{
						throw;
					}
					catch (Exception ex)
					{
						// Any other failure is logged and rethrown, and disposed stays false.
						context.logger.Notice($"Failed to dispose transaction for DatabaseContext. {ex.Message}");
						context.logger.Verbose($"Failed to dispose transaction for DatabaseContext '{context.traceName}', ref count = {context.refCounter}, IsOwner = {IsOwner}.", ex);
						throw;
					}
				}

				disposed = true;
			}
		}
	}
}
