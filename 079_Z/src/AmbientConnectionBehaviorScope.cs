/*
 * Each class here resolves a DbConnection for a BulkOperation in a fixed order of precedence. A
 * connection already set on the operation is used as is. Otherwise the ConnectionFactory delegate
 * is called and its result is opened if not already open. Otherwise a provider-specific connection
 * is built from Context.ConnectionString and opened. The subclasses differ mainly in which
 * creation method they call; one throws instead of using the string, and one opens with retry. If
 * none of the three sources is set, Connection stays null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using Z.BulkOperations;

internal class ConnectionHolder : IDisposable
{
	#region IsOpened
	/// <summary>
	/// Ownership flag: subclass constructors set it only right after they call Open themselves, and
	/// Dispose consults it to decide whether the connection belongs to this holder.
	/// </summary>
	protected bool IsOpened;

	private DbConnection _Connection;
	public DbConnection Connection
	{
		get { return _Connection; }
		set { _Connection = value; }
	}
	#endregion

	#region Dispose
	/// <summary>
	/// Disposes only a connection this holder opened, so a connection passed in through
	/// bulkOperation.Connection, or one the factory returned already open, is left to its owner.
	/// </summary>
	public virtual void Dispose()
	{
		if (IsOpened && Connection != null)
			Connection.Dispose();
	}
	#endregion
}

internal class DirectConnectionInit : ConnectionHolder
{
	/// <summary>
	/// The connection-string branch is the only one here that passes the new connection through
	/// WrapWithGlimpse; Connection and a later Dispose then act on the object it returns, not the
	/// raw connection.
	/// </summary>
	public DirectConnectionInit(BulkOperation bulkOperation)
	{
		// A supplied connection wins even when a factory or connection string is also set, and
		// IsOpened stays false so it is never disposed here.
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				// A factory connection that arrives already open is not marked as opened, so its
				// lifetime stays with whoever opened it.
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				var connection = ConnectionFactory.CreateSqlServerConnection(bulkOperation);
				// The connection string is set on the raw connection before wrapping, and Open at
				// the next step is called on the wrapped object.
				connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection = ConnectionFactory.WrapWithGlimpse(connection);
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class FactoryConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence as DirectConnectionInit; the string case uses CreateDevartMySqlConnection
	/// and sets the string before Open.
	/// </summary>
	public FactoryConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateDevartMySqlConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class PooledConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateMySqlConnection.
	/// </summary>
	public PooledConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateMySqlConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class StringConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateOracleDataAccessConnection.
	/// </summary>
	public StringConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateOracleDataAccessConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class ReusedConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateDevartOracleConnection.
	/// </summary>
	public ReusedConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateDevartOracleConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class FallbackConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateOracleManagedConnection.
	/// </summary>
	public FallbackConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateOracleManagedConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class ScopedConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateDevartPostgreSqlConnection.
	/// </summary>
	public ScopedConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateDevartPostgreSqlConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class ConfiguredConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateNpgsqlConnection.
	/// </summary>
	public ConfiguredConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateNpgsqlConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class StrictConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Has no connection-string fallback: it needs either a supplied connection or a factory, and
	/// throws otherwise.
	/// </summary>
	public StrictConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else
			{
				// Reached only when both Connection and ConnectionFactory are null;
				// Context.ConnectionString is not consulted.
				throw new Exception("Missing Effort Connection");
			}
		}
	}
}

internal class AlternateConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateSqlCeConnection.
	/// </summary>
	public AlternateConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateSqlCeConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}

internal class RetryingConnectionInit : ConnectionHolder
{
	public RetryingConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					// IsOpened is set only after OpenWithRetry returns without throwing; if every
					// attempt fails, the constructor throws with the flag still false.
					OpenWithRetry(bulkOperation);
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				// Unlike DirectConnectionInit, the SQL Server connection is not passed through
				// WrapWithGlimpse before opening.
				Connection = ConnectionFactory.CreateSqlServerConnection(bulkOperation);
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				OpenWithRetry(bulkOperation);
				IsOpened = true;
			}
		}
	}

	/// <summary>
	/// Returns the same object as Connection; OpenWithRetry passes it to the logging hooks.
	/// </summary>
	public DbConnection CurrentConnection
	{
		get { return Connection; }
	}

	/// <summary>
	/// Calls Open in a loop that ends either by break on success or by a throw; attempts counts
	/// retries already taken. With RetryCount 0 the transient branch is skipped, so the first
	/// failure rethrows the original exception.
	/// </summary>
	private void OpenWithRetry(BulkOperation bulkOperation)
	{
		Exception ex;
		var attempts = 0;
		while (attempts <= bulkOperation.RetryCount)
		{
			try
			{
				// The log calls around Open run only when ShouldTrackSqlTime is true, so timing is
				// logged before and after each attempt.
				if (bulkOperation.ShouldTrackSqlTime())
					bulkOperation.LogOpeningConnection(CurrentConnection);

				Connection.Open();

				if (bulkOperation.ShouldTrackSqlTime())
					bulkOperation.LogConnectionOpened(CurrentConnection);

				break;
			}
			catch (DbException e)
			{
				// Only DbException is caught; any other exception from Open or the log hooks
				// propagates unlogged, and a non-transient DbException is never retried.
				if (DbExceptionExtensions.IsTransient(e) && bulkOperation.RetryCount > 0)
				{
					// Worked numbers: RetryCount 3 allows retries at attempts 0, 1 and 2, so the
					// fourth transient failure throws, giving 4 opens in all. RetryCount 1 retries
					// once and throws on the second transient failure.
					if (attempts < bulkOperation.RetryCount)
					{
						if (bulkOperation.ShouldTrackSqlTime())
							bulkOperation.LogRetry(e, bulkOperation.RetryInterval);

						// A zero interval retries immediately; otherwise Thread.Sleep blocks the
						// calling thread for the whole interval.
						if (bulkOperation.RetryInterval != TimeSpan.Zero)
							Thread.Sleep(bulkOperation.RetryInterval);

						attempts++;
						continue;
					}

					// Rethrow as a new exception with the total attempt count included in the
					// message and the last transient exception as the inner exception.
					ex = new Exception(
						string.Format(
							"The number of retry (RetryCount property) allowed for transient error is exceeded: {0}. See the inner exception for details.", bulkOperation.RetryCount),
						e);

					if (bulkOperation.ShouldTrackSqlTime())
						bulkOperation.LogException(ex);

					throw ex;
				}

				// This is not a transient error or we don't retry.
				// Rethrow the original exception.
				if (bulkOperation.ShouldTrackSqlTime())
					bulkOperation.LogFailedCommand(e);

				// A bare throw keeps the original exception and its stack trace, unlike the
				// wrapped exception thrown in the transient case.
				throw;
			}
		}
	}
}

internal class ExistingConnectionInit : ConnectionHolder
{
	/// <summary>
	/// Same precedence; the string case uses CreateFirebirdConnection.
	/// </summary>
	public ExistingConnectionInit(BulkOperation bulkOperation)
	{
		if (bulkOperation.Connection != null)
			Connection = bulkOperation.Connection;
		else
		{
			if (bulkOperation.ConnectionFactory != null)
			{
				Connection = bulkOperation.ConnectionFactory();
				if (Connection.State != ConnectionState.Open)
				{
					Connection.Open();
					IsOpened = true;
				}
			}
			else if (!String.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
			{
				Connection = ConnectionFactory.CreateFirebirdConnection();
				Connection.ConnectionString = bulkOperation.Context.ConnectionString;
				Connection.Open();
				IsOpened = true;
			}
		}
	}
}
