/*
 * Runs the Entity Framework-mapped stored procedures for delete, insert and update on a SQL Server
 * connection, one call per entity. Each method flattens the entities into a DataTable and finds
 * the entity type's function mapping in the conceptual model by type name. It then resolves the
 * store function from the mapped name and binds each mapped scalar property's row value to its
 * named parameter. A connection that was closed on entry is opened through the context helpers and
 * closed again after the last row. Insert also reads the first result row and writes returned
 * Int32 key values back onto the entities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;

internal class FunctionBulkWriter
{
	/// <summary>
	/// Deletes each entity by calling the mapped delete procedure once per DataTable row. When SQL
	/// time tracking is on, logging calls wrap each execution.
	/// </summary>
	internal static void ExecuteDeleteFunction<T>(BulkOperation<T> @this, DbContext context, List<object> entitiesToProcess, Type type = null) where T : class
	{
		// Rejects any other connection type before doing work, since the commands are built as
		// SqlCommand objects with SQL Server parameters.
		if (@this.Connection is SqlConnection == false)
		{
			throw new Exception("Function are only supported for SQL Server at this moment.");
		}

		var conn = (SqlConnection)@this.Connection;

		DataTable dt = DataExportExtensions.ToDataTableByType<object>(context, entitiesToProcess, type, false, false);

		var autoTransaction = false;

		var model = context.GetModel();

		var deleteFunction = model.ConceptualModel.EntityTypes.Find(i => i.Name == type.Name).FunctionMapping.DeleteFunction;
		// Keeps the part after the first dot, so a mapped name "Ns.Delete_Order" gives
		// "Delete_Order". A name with no dot throws IndexOutOfRangeException.
		var functionName = deleteFunction.FunctionName.Split('.')[1];
		var function = model.StoreModel.Functions.Find(i => i.Name == functionName);

		// Only a connection found closed here is opened, and the flag records that it must be
		// closed after the loop. A connection the caller already opened stays open.
		if (@this.Connection.State == ConnectionState.Closed)
		{
			autoTransaction = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}

		for (int i = 0; i < dt.Rows.Count; i++)
		{
			var row = dt.Rows[i];

			using (var comm = conn.CreateCommand())
			{
				comm.CommandType = CommandType.StoredProcedure;
				comm.CommandText = function.StoreFunctionName;

				foreach (var scalar in deleteFunction.ScalarProperties)
				{
					// Each value is read from the DataTable column named after the scalar
					// property, so a property with no matching column throws here.
					comm.Parameters.AddWithValue(scalar.ParameterName, row[scalar.Name]);
				}

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogExecutingCommand(comm);
				}

				comm.ExecuteNonQuery();

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogConnectionOpened(conn);
				}
			}
		}

		if (autoTransaction)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
	}

	/// <summary>
	/// Inserts entities one at a time through the mapped insert procedure and copies generated keys
	/// back onto the matching entity objects.
	/// </summary>
	internal static void ExecuteInsertFunction<T>(
		BulkOperation<T> @this, DbContext context, List<object> entities, Type type = null) where T : class
	{
		if (@this.Connection is SqlConnection == false)
		{
			throw new Exception("Function are only supported for SQL Server at this moment.");
		}

		var conn = (SqlConnection)@this.Connection;

		DataTable dt = DataExportExtensions.ToDataTableByType<object>(context, entities, type, false, false);

		var autoTransaction = false;

		var model = context.GetModel();

		var entityType = model.ConceptualModel.EntityTypes.Find(i => i.Name == type.Name);
		var insertFunction = entityType.FunctionMapping.InsertFunction;
		var functionName = insertFunction.FunctionName.Split('.')[1];
		var function = model.StoreModel.Functions.Find(i => i.Name == functionName);

		if (@this.Connection.State == ConnectionState.Closed)
		{
			autoTransaction = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}

		for (int i = 0; i < dt.Rows.Count; i++)
		{
			var row = dt.Rows[i];

			// Pairs row i with entities[i], which relies on the DataTable rows keeping the list's
			// order so keys are written to the right object.
			var entity = entities[i];

			using (var comm = conn.CreateCommand())
			{
				comm.CommandType = CommandType.StoredProcedure;
				comm.CommandText = function.StoreFunctionName;

				foreach (var scalar in insertFunction.ScalarProperties)
				{
					comm.Parameters.AddWithValue(scalar.ParameterName, row[scalar.Name]);
				}

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogExecutingCommand(comm);
				}

				// Collects every result set the procedure returns, although only the first row of
				// the first table is used below.
				var reader = SqlCommandExtensions.ToDataSet(comm);

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogExecutedCommand(comm, reader.Tables.Count.ToString() + " tables");
				}

				if (reader.Tables.Count > 0 && (reader.Tables[0].Rows.Count > 0))
				{
					var resultTable = reader.Tables[0];
					var resultRow = reader.Tables[0].Rows[0];

					// Copies only primary key properties that also appear as a result column; any
					// other key is left unchanged.
					foreach (var property in entityType.Properties.Where(x => x.IsPrimaryKey))
					{
						if (resultTable.Columns.Contains(property.Name) == false)
						{
							continue;
						}

						PropertyInfo pi = entity.GetType().GetProperty(property.Name);
						// Only Int32 keys are written back. Convert.ToInt32 also accepts a numeric
						// result of another type, such as decimal or long.
						if (pi.PropertyType == typeof(Int32))
						{
							pi.SetValue(entity, Convert.ToInt32(resultRow[property.Name]), null);
						}
					}
				}
			}
		}

		if (autoTransaction)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
	}

	/// <summary>
	/// Follows the same per-row flow as the delete method but uses the mapping's UpdateFunction and
	/// its scalar properties.
	/// </summary>
	internal static void ExecuteUpdateFunction<T>(BulkOperation<T> @this, DbContext context, List<object> entities, Type type = null) where T : class
	{
		if (@this.Connection is SqlConnection == false)
		{
			throw new Exception("Function are only supported for SQL Server at this moment.");
		}

		var conn = (SqlConnection)@this.Connection;

		DataTable dt = DataExportExtensions.ToDataTableByType<object>(context, entities, type, false, false);

		var autoTransaction = false;

		var model = context.GetModel();

		var updateFunction = model.ConceptualModel.EntityTypes.Find(i => i.Name == type.Name).FunctionMapping.UpdateFunction;
		var functionName = updateFunction.FunctionName.Split('.')[1];
		var function = model.StoreModel.Functions.Find(i => i.Name == functionName);

		if (@this.Connection.State == ConnectionState.Closed)
		{
			autoTransaction = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}

		for (int i = 0; i < dt.Rows.Count; i++)
		{
			var row = dt.Rows[i];

			using (var comm = conn.CreateCommand())
			{
				comm.CommandType = CommandType.StoredProcedure;
				comm.CommandText = function.StoreFunctionName;

				foreach (var scalar in updateFunction.ScalarProperties)
				{
					comm.Parameters.AddWithValue(scalar.ParameterName, row[scalar.Name]);
				}

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogExecutingCommand(comm);
				}

				comm.ExecuteNonQuery();

				if (@this.ShouldTrackSqlTime())
				{
					@this.LogConnectionOpened(conn);
				}
			}
		}

		// Closes the connection only when this method opened it, so the context's connection ends
		// in the state it had on entry.
		if (autoTransaction)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
	}
}
