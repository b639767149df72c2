/*
 * Works out which database provider a bulk operation targets, checks its connection settings, and
 * reads mapping attributes from entity members. The provider comes either from the provider name
 * of a named configuration entry, matched by prefix, or from trying to open SQL Server connections
 * through two client builders found by reflection. The validation methods throw a plain Exception
 * when the four connection sources (ConnectionValue, Collation, ConnectionNameValue,
 * ConnectionFactoryValue) are missing, conflicting, unknown to configuration, or not open. The
 * static TryGet helpers match attributes by simple type name and read their properties through
 * reflection, so any attribute class with the expected names works.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations
{
	/// <summary>
	/// Represents a generic bulk operation with configurations.
	/// </summary>
	public partial class BulkOperation : IDisposable
	{
		/// <summary>
		/// Tries System.Data.SqlClient first, then Microsoft.Data.SqlClient, and stops at the first
		/// that opens. Either success sets Provider to SqlServer. If both fail, it throws.
		/// Context.IsSuccessful ends true only when the second client connected, false when it
		/// failed, and is left untouched when the first client succeeded.
		/// </summary>
		internal void DetectProviderByReflection()
		{
			// SqlServer
			bool found = false;

			// The connection string is Collation when that is non-empty, otherwise
			// Context.TargetSchema.
			var connectionString = !string.IsNullOrEmpty(Collation) ? Collation : Context.TargetSchema;
			Context.RequiresConnection = true;

			try
			{
				// Assembly.GetType returns null for an unknown type name, so the next line then
				// throws. The catch below handles that, so a missing client type counts as a
				// failed connection.
				var sqlConnectionStringBuilderType1 = ProviderAssemblies.GetSqlAssembly(this).GetType("System.Data.SqlClient.SqlConnectionStringBuilder");
				var sqlConnectionStringBuilderConstructor1 =
					sqlConnectionStringBuilderType1.GetConstructor(new[] { typeof(string) });
				// dynamic lets ConnectTimeout and ConnectionString bind at run time on a type
				// known only by reflection.
				dynamic tempSqlConnectionStringBuilder1 = sqlConnectionStringBuilderConstructor1.Invoke(new[] { connectionString });
				// Immediate low timeout as we are only trying to connect
				tempSqlConnectionStringBuilder1.ConnectTimeout = 1;

				// The rebuilt string keeps the caller's settings and adds the one-second timeout,
				// so an unreachable server fails fast instead of waiting for the default timeout.
				var connectionString1 = tempSqlConnectionStringBuilder1.ConnectionString;
				// The connection is disposed right after Open, because only whether it opens
				// matters.
				using (var tempConnection1 = global::ConnectionFactory.CreateSqlServerConnection(this))
				{
					tempConnection1.ConnectionString = connectionString1;
					tempConnection1.Open();
				}

				// Provider is set only after Open returned without throwing.
				Provider = ProviderType.SqlServer;

				found = true;
			}
			catch (Exception) // Just in case :)
			{
				// We could not connect
			}

			if (!found)
			{
				try
				{
					// Set before the attempt, so the catch below can reset it when this client
					// also fails.
					Context.IsSuccessful = true;

					var sqlConnectionStringBuilderType2 = ProviderAssemblies.GetSqlAssembly(this).GetType("Microsoft.Data.SqlClient.SqlConnectionStringBuilder");
					var sqlConnectionStringBuilderConstructor2 =
						sqlConnectionStringBuilderType2.GetConstructor(new[] { typeof(string) });
					dynamic tempSqlConnectionStringBuilder2 = sqlConnectionStringBuilderConstructor2.Invoke(new[] { connectionString });
					// Immediate low timeout as we are only trying to connect
					tempSqlConnectionStringBuilder2.ConnectTimeout = 1;

					var connectionString2 = tempSqlConnectionStringBuilder2.ConnectionString;
					using (var tempConnection2 = global::ConnectionFactory.CreateSqlServerConnection(this))
					{
						tempConnection2.ConnectionString = connectionString2;

						tempConnection2.Open();
					}

					Provider = ProviderType.SqlServer;

					found = true;
				}
				catch (Exception) // Just in case :)
				{
					// We could not connect
					Context.IsSuccessful = false;
				}
			}

			// Reached only when both attempts threw, whatever the cause, including a bad
			// connection string.
			if (!found)
				throw new Exception("The Provider could not be resolved. You must explicitly set the Provider.");
		}

		/// <summary>
		/// Lower-cases the trimmed value invariantly and tests the branches in order, and the first
		/// match wins. The two SqlClient names must match exactly, while the rest match by prefix.
		/// For example, " MySql.Data.MySqlClient " becomes "mysql.data.mysqlclient" and selects
		/// MySql. An unmatched value leaves Provider unchanged.
		/// </summary>
		private void DetectProviderFromConfiguration()
		{
			// ConnectionNameValue must name an entry in the configuration, because the indexer yields
			// null for an unknown name. ValidateConnectionNameExists guards that case.
			var connection = ConfigurationManager.ConnectionStrings[ConnectionNameValue].CommandParameterSuffixValue.Trim();

			if (connection.ToLower_InvariantCulture_Core() == "system.data.sqlclient")
			{
				Provider = ProviderType.SqlServer;
			}
			else if (connection.ToLower_InvariantCulture_Core() == "microsoft.data.sqlclient")
			{
				// Marks the Microsoft client the same way the reflection path does when its second
				// attempt connects.
				Context.IsSuccessful = true;
				Provider = ProviderType.SqlServer;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("system.data.sqlserverce"))
			{
				Provider = ProviderType.SqlServerCompact;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("mysql.data.mysqlclient"))
			{
				Provider = ProviderType.MySql;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("devart.data.mysql"))
			{
				Provider = ProviderType.MySqlDevArt;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("mysqlconnector"))
			{
				Provider = ProviderType.MySqlConnector;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("system.data.sqlite"))
			{
				Provider = ProviderType.SQLite;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("microsoft.data.sqlite"))
			{
				Provider = ProviderType.SQLiteMicrosoft;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("devart.data.sqlite"))
			{
				Provider = ProviderType.SQLiteDevArt;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("firebirdsql.data.firebirdclient"))
			{
				Provider = ProviderType.Firebird;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("oracle.dataaccess.client"))
			{
				Provider = ProviderType.Oracle;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("oracle.manageddataaccess.client"))
			{
				Provider = ProviderType.OracleManaged;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("devart.data.oracle"))
			{
				Provider = ProviderType.OracleDevArt;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("npgsql") ||
					 connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("postgresql"))
			{
				Provider = ProviderType.PostgreSql;
			}
			else if (connection.ToLower_InvariantCulture_Core().StartsWith_InvariantCulture_Core("devart.data.postgresql"))
			{
				Provider = ProviderType.PostgreSqlDevArt;
			}
		}

		/// <summary>
		/// At least one of Collation, ConnectionNameValue or ConnectionFactoryValue must be set. An
		/// existing ConnectionValue alone does not satisfy this.
		/// </summary>
		private void ValidateDynamicConnection()
		{
			// Sources are checked in the order Collation, ConnectionNameValue,
			// ConnectionFactoryValue, and the first one present sets the flag.
			var flag = false;
			if (string.IsNullOrEmpty(Collation))
			{
				if (string.IsNullOrEmpty(ConnectionNameValue))
				{
					if (ConnectionFactoryValue != null)
						flag = true;
				}
				else
					flag = true;
			}
			else
				flag = true;

			if (!flag)
				throw new Exception("The Connection must be created dynamically. You must set a valid _connectionString, ConnectionName or ConnectionFactory");
		}

		/// <summary>
		/// At most one of ConnectionValue, Collation, ConnectionNameValue and ConnectionFactoryValue may be
		/// set. Each source after the first one found turns the flag false. For example,
		/// ConnectionValue plus ConnectionNameValue fails at the ConnectionNameValue check.
		/// </summary>
		private void ValidateExclusiveConnection()
		{
			// connectionExclusive records whether any earlier source was found. Example: with only
			// Collation set, the flag stays true and later checks find nothing. With Collation and
			// ConnectionFactoryValue set, the factory check sets the flag to false. When no source
			// is set, this check passes. ValidateConnectionSpecified rejects that case.
			var flag = true;
			var connectionExclusive = ConnectionValue != null;
			if (!string.IsNullOrEmpty(Collation))
			{
				flag = !connectionExclusive;
				connectionExclusive = true;
			}
			// Once the flag is false, the remaining checks are skipped, and the method throws
			// below.
			if (flag)
			{
				if (!string.IsNullOrEmpty(ConnectionNameValue))
				{
					flag = !connectionExclusive;
					connectionExclusive = true;
				}
			}
			if (flag)
			{
				if (ConnectionFactoryValue != null)
				{
					flag = !connectionExclusive;
				}
			}

			if (!flag)
				throw new Exception("The Connection must be exclusive. You can only set one connection at a time.");
		}

		private void ValidateConnectionNameExists()
		{
			// ConnectionStrings returns null for a name that has no entry, and that null triggers
			// the exception.
			if (ConfigurationManager.ConnectionStrings[ConnectionNameValue] == null)
				throw new Exception("The ConnectionName doesn't exists. You must specify a valid ConnectionName.");
		}

		private void ValidateConnectionSpecified()
		{
			// Passes when any one of the four sources is set. Unlike ValidateDynamicConnection, an
			// existing ConnectionValue alone is enough here.
			var flag = ConnectionValue != null;
			if (!flag)
			{
				if (!string.IsNullOrEmpty(Collation))
				{
					flag = true;
				}
				else
				{
					if (!string.IsNullOrEmpty(ConnectionNameValue))
					{
						flag = true;
					}

					if (!flag)
					{
						if (ConnectionFactoryValue != null)
						{
							flag = true;
						}
					}
				}
			}

			if (!flag)
				throw new Exception("The Connection cannot be null. You must specify a valid Connection, _connectionString, ConnectionName or ConnectionFactory.");
		}

		private void ValidateConnectionOpen()
		{
			// ConnectionValue must be non-null here. A connection that is connecting, broken or closed
			// is rejected the same way.
			if (ConnectionValue.State != ConnectionState.Open)
				throw new Exception("The Connection State is invalid. The Connection State must be open.");
		}

		/// <summary>
		/// Matches by simple type name with inherit set to false, so any class named
		/// ColumnAttribute qualifies. Exactly one match is required, and zero or several return
		/// false. An empty or null TypeName also returns false. Example: a TypeName of
		/// "nvarchar(50)" is returned as "nvarchar(50)".
		/// </summary>
		internal static bool TryGetStringAttribute(MemberInfo mi, out string name)
		{
			name = null;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "ColumnAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("TypeName");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						name = value.ToString();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Any non-null Value is returned as is, including an empty string. A null default reports
		/// false, the same as having no attribute.
		/// </summary>
		internal static bool TryGetObjectAttribute(MemberInfo mi, out object defaultValue)
		{
			defaultValue = null;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "DefaultValueAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("Value");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null)
					{
						defaultValue = value;
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Length is turned into a string and parsed back. Example: 50 becomes "50", then 50. When
		/// no single MaxLengthAttribute exists, maxLength stays -1 and the result is false.
		/// </summary>
		internal static bool TryGetLengthAttribute(MemberInfo mi, out int maxLength)
		{
			maxLength = -1;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "MaxLengthAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("Length");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						int.TryParse(value.ToString(), out maxLength);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Reads MaximumLength from a single StringLengthAttribute the same way. Example: 100
		/// becomes "100", then 100. Otherwise maxLength stays -1.
		/// </summary>
		internal static bool TryGetMaxLengthAttribute(MemberInfo mi, out int maxLength)
		{
			maxLength = -1;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "StringLengthAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("MaximumLength");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						int.TryParse(value.ToString(), out maxLength);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Name and Schema are read independently, and either non-empty one makes the result true.
		/// A value that is absent stays null. Example: Name "Orders" with no schema gives true,
		/// tableName "Orders" and schemaName null.
		/// </summary>
		internal static bool TryGetNameAndSchemaAttribute(MemberInfo mi, out string tableName, out string schemaName)
		{
			tableName = null;
			schemaName = null;
			var success = false;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "TableAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("Name");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						tableName = value.ToString();
						success = true;
					}
				}

				var propSchema = attribute.GetType().GetProperty("Schema");
				if (propSchema != null)
				{
					var value = propSchema.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						schemaName = value.ToString();
						success = true;
					}
				}
			}

			return success;
		}

		/// <summary>
		/// Returns the option as its ToString text, such as "Identity", not as an enum value, so
		/// callers compare names.
		/// </summary>
		internal static bool TryGetDatabaseGeneratedAttribute(MemberInfo mi, out string name)
		{
			name = null;

			var attributes = mi.GetCustomAttributes(false).Where(x => x.GetType().Name == "DatabaseGeneratedAttribute").ToArray();
			if (attributes.Length == 1)
			{
				var attribute = attributes[0];
				var prop = attribute.GetType().GetProperty("DatabaseGeneratedOption");
				if (prop != null)
				{
					var value = prop.GetValue(attribute, null);
					if (value != null && !string.IsNullOrEmpty(value.ToString()))
					{
						name = value.ToString();
						return true;
					}
				}
			}

			return false;
		}
	}
}
