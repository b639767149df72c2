/*
 * Sends the store commands produced by an update translator to the database, and orders a command
 * dependency graph into levels that can become such batches. ExecuteBatches and
 * ExecuteBatchesAsync follow the same flow. A one-command batch runs on its own. In a larger
 * batch, each dynamic command that is not a stored procedure is queued on a BatchCommandExecutor
 * together with a reader callback, and that callback later copies returned columns into the
 * caller's generatedValues and identifierValues maps or checks the affected-row count. Any other
 * command first flushes the pending executor, so commands still run in batch order.
 * TryOrderBatches consumes the graph's own collections while it builds the levels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Mapping.Update.Internal;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Internal;
using System.Data.Entity.Resources;
using System.Data.Entity.Spatial;
using System.Data.Entity.Utilities;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Static helpers only; it holds no state, and every call works on the translator, maps or graph
/// passed in.
/// </summary>
public class ValueGenerator
{
    #region ' Methods '

    /// <summary>
    /// Executes the commands required to apply all changes from the provided translator.
    /// </summary>
    /// <param name="translator">The translator containing modifed entities.</param>
    /// <param name="identifierValues">A map for identifiers returned from the database (e.g. store generated keys) </param>
    /// <param name="generatedValues">A map of command tree values that were assigned to properties of objects or relationships as surrogates for identifiers.</param>
    internal static void ExecuteBatches(UpdateTranslator translator, Dictionary<int, object> identifierValues, List<KeyValuePair<PropagatorResult, object>> generatedValues)
    {
        // This check runs before any command is produced. If it fails, the exception is thrown
        // outside the try block, so it is never wrapped in an UpdateException.
        if (!LicenseManager.ValidateLicense()) throw new Exception("Invalid License.");

        // Each element is an ordered list of commands. The position of a command in that list is
        // the order the loops below keep when they run or flush commands.
        var batches = translator.ProduceBatchCommands();
        // This records the most recently visited command so the catch block can find the state
        // entries for the error. For a queued command it is the last command added before the
        // failure, not necessarily the one whose statement failed.
        UpdateCommand lastCommand = null;

        try
        {
            foreach (var batch in batches)
            {
                BatchCommandExecutor batchCommandExecutor = null;

                // A single command skips the executor entirely and runs through its own Execute,
                // which fills both maps itself.
                if (batch.Count == 1)
                {
                    lastCommand = batch[0];
                    translator.ValidateRowsAffected(lastCommand.Execute(identifierValues, generatedValues), lastCommand);
                    continue;
                }

                foreach (var command in batch)
                {
                    lastCommand = command;
                    // Only DynamicUpdateCommand instances can be queued. Any other command type
                    // falls through to the flush-and-run path further down.
                    var dynamicCommand = command as DynamicUpdateCommand;

                    if (dynamicCommand != null)
                    {
                        var batchIsStarting = false;
                        // A null executor means no batch is pending, either at the start or after
                        // a flush, so this command opens a new executor and configures it.
                        if (batchCommandExecutor == null)
                        {
                            batchCommandExecutor = new BatchCommandExecutor();
                            batchIsStarting = true;
                        }

                        // The command is created with the identifier values gathered so far. A
                        // command that depends on a key generated earlier therefore needs that key
                        // already present in identifierValues.
                        using (var commandText = (InterceptableDbCommand)dynamicCommand.CreateCommand(identifierValues))
                        {
                            // Stored procedures are never queued. The else branch flushes what is
                            // pending and runs them directly.
                            if (commandText.CommandType != CommandType.StoredProcedure)
                            {
                                var entityConnection = dynamicCommand.Translator.Connection;

                                // The store-level transaction and connection are unwrapped from
                                // the entity connection, so the queued SQL runs in the same
                                // transaction as direct commands.
                                commandText.Transaction = entityConnection.CurrentTransaction == null ? null : entityConnection.CurrentTransaction.StoreTransaction;
                                commandText.Connection = entityConnection.StoreConnection;

                                if (dynamicCommand.Translator.CommandTimeout.HasValue)
                                {
                                    commandText.CommandTimeout = dynamicCommand.Translator.CommandTimeout.Value;

                                    // The executor's timeout is taken only from the command that
                                    // opens the batch. Commands queued later set a timeout only on
                                    // their own command object.
                                    if (batchIsStarting)
                                    {
                                        batchCommandExecutor.CommandTimeout = dynamicCommand.Translator.CommandTimeout.Value;
                                    }
                                }

                                // Connection, transaction and interception are also fixed by the
                                // first command of the batch, and every later command in the same
                                // executor shares them.
                                if (batchIsStarting)
                                {
                                    batchCommandExecutor.SetConnectionAndTransaction(commandText.Connection, commandText.Transaction);
                                    batchCommandExecutor.Interception = commandText;
                                }

                                if (!dynamicCommand.ModificationCommandTree.HasReader)
                                {
                                    // Append a sql statment to retrieve the rows affected so that the normal reader processing can happend. 
                                    commandText.CommandText += Environment.NewLine + "SELECT @@ROWCOUNT";
                                }

                                // The callback runs when the executor reads this command's
                                // results, not now. The foreach variable is fresh on each
                                // iteration, so command inside the lambda is still this
                                // iteration's command.
                                batchCommandExecutor.AddCommandWithReader(batchCommandExecutor.UnwrapSqlCommand(commandText.Command), reader =>
                                {
                                    // A command with a reader returns its store-generated columns.
                                    // At most one row is read, so rowsAffected ends up as either 0
                                    // or 1 before validation.
                                    if (dynamicCommand.ModificationCommandTree.HasReader)
                                    {
                                        var rowsAffected = 0;

                                        if (reader.Read())
                                        {
                                            rowsAffected++;

                                            var members = TypeHelpers.GetAllStructuralMembers(dynamicCommand.CurrentValues.StructuralType);

                                            for (var ordinal = 0; ordinal < reader.FieldCount; ordinal++)
                                            {
                                                var columnName = reader.GetName(ordinal);
                                                // Each column is matched to a structural member by
                                                // its column name, so every column name the reader
                                                // returns must name a member of the current values'
                                                // type.
                                                var member = members[columnName];
                                                object value = null;

                                                // Non-null spatial columns are materialized through
                                                // the metadata workspace. A DBNull spatial value,
                                                // like every other column, goes through GetValue.
                                                if (Helper.IsSpatialType(member.TypeUsage) && !reader.IsDBNull(ordinal))
                                                {
                                                    value = SpatialHelpers.GetSpatialValue(translator.MetadataWorkspace, reader, member.TypeUsage, ordinal);
                                                }
                                                else
                                                {
                                                    value = reader.GetValue(ordinal);
                                                }

                                                // The member's position among all structural members
                                                // is the index that CurrentValues.GetMemberValue
                                                // expects. For example, a reader with two columns
                                                // adds two pairs to generatedValues.
                                                var columnOrdinal = members.IndexOf(member);
                                                var result = dynamicCommand.CurrentValues.GetMemberValue(columnOrdinal);
                                                generatedValues.Add(new KeyValuePair<PropagatorResult, object>(result, value));

                                                var identifier = result.Identifier;
                                                // An identifier of -1 means this value has no
                                                // identifier, so it goes only into generatedValues.
                                                // Dictionary.Add throws if the same identifier is
                                                // added twice.
                                                if (identifier != -1)
                                                {
                                                    identifierValues.Add(identifier, value);
                                                }
                                            }
                                        }

                                        // This is called even when no row was read, so an empty
                                        // reader is validated as 0 affected rows.
                                        translator.ValidateRowsAffected(rowsAffected, command);
                                        return;
                                    }

                                    // For a NullDataReader the callback does nothing, so no row
                                    // count is validated for that command.
                                    if (!(reader is InterceptableDbCommand.NullDataReader))
                                    {
                                        if (reader.Read())
                                        {
                                            // Column 0 holds the count from the SELECT @@ROWCOUNT
                                            // appended above. For example, an update that touched
                                            // 1 row reads 1 here.
                                            var rowsAffected = reader.GetInt32(0);
                                            translator.ValidateRowsAffected(rowsAffected, command);
                                            return;
                                        }

                                        // A normal reader that returns no row at all cannot give a
                                        // row count, so this ends the whole execution.
                                        throw new Exception("A general error occured. Please report information to help us to debug this error at: info@vendor.example");
                                    }
                                });
                            }
                            else
                            {
                                // Queued commands must run before this stored procedure, so that
                                // statements reach the database in batch order.
                                if (batchCommandExecutor != null)
                                {
                                    batchCommandExecutor.ExecuteBatch();
                                    batchCommandExecutor = null;
                                }

                                var rowsAffected = command.Execute(identifierValues, generatedValues);
                                translator.ValidateRowsAffected(rowsAffected, command);
                            }
                        }

                        continue;
                    }

                    // A command that cannot be queued likewise forces the pending batch to execute
                    // first, and the executor is then dropped so the next dynamic command opens a
                    // new one.
                    if (batchCommandExecutor != null)
                    {
                        batchCommandExecutor.ExecuteBatch();
                        batchCommandExecutor = null;
                    }

                    {
                        var rowsAffected = command.Execute(identifierValues, generatedValues);
                        translator.ValidateRowsAffected(rowsAffected, command);
                    }
                }

                // This flushes whatever is still queued after the last command of the batch. The
                // executor variable is scoped per batch, so batches are never merged.
                if (batchCommandExecutor != null)
                {
                    batchCommandExecutor.ExecuteBatch();
                }
            }
        }
        catch (Exception ex)
        {
            // Only exceptions for which RequiresContext is true are wrapped. All others are
            // rethrown unchanged with their stack trace.
            if (ex.RequiresContext())
            {
                // The state entries come from lastCommand and have duplicates removed, which
                // attaches the affected entries to the UpdateException.
                throw new UpdateException(Strings.Update_GeneralExecutionException, ex, (from e in translator.DetermineStateEntriesFromSource(lastCommand).Cast<ObjectStateEntry>()
                                                                                         select e).Distinct());
            }

            throw;
        }
    }

    /// <summary>
    /// Asynchronously executes the commands required to apply all changes from the provided translator.
    /// </summary>
    /// <param name="translator">The translator containing modifed entities.</param>
    /// <param name="identifierValues">A map for identifiers returned from the database (e.g. store generated keys) </param>
    /// <param name="generatedValues">A map of command tree values that were assigned to properties of objects or relationships as surrogates for identifiers.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    internal static async Task ExecuteBatchesAsync(UpdateTranslator translator, Dictionary<int, object> identifierValues, List<KeyValuePair<PropagatorResult, object>> generatedValues, CancellationToken cancellationToken)
    {
        // A token that is already cancelled stops the call before any batch is produced or run.
        cancellationToken.ThrowIfCancellationRequested();

        var batches = translator.ProduceBatchCommands();
        UpdateCommand lastCommand = null;

        try
        {
            foreach (var batch in batches)
            {
                BatchCommandExecutor batchCommandExecutor = null;

                // As in the synchronous path, a one-command batch runs on its own and is validated
                // right after its awaited execution.
                if (batch.Count == 1)
                {
                    lastCommand = batch[0];
                    var rowsAffected = await lastCommand.ExecuteAsync(identifierValues, generatedValues, cancellationToken).WithCurrentCulture();
                    translator.ValidateRowsAffected(rowsAffected, lastCommand);
                    continue;
                }

                foreach (var command in batch)
                {
                    lastCommand = command;
                    var dynamicCommand = command as DynamicUpdateCommand;

                    if (dynamicCommand != null)
                    {
                        var batchIsStarting = false;
                        if (batchCommandExecutor == null)
                        {
                            batchCommandExecutor = new BatchCommandExecutor();
                            batchIsStarting = true;
                        }

                        using (var commandText = (InterceptableDbCommand)dynamicCommand.CreateCommand(identifierValues))
                        {
                            if (commandText.CommandType != CommandType.StoredProcedure)
                            {
                                var entityConnection = dynamicCommand.Translator.Connection;

                                commandText.Transaction = entityConnection.CurrentTransaction == null ? null : entityConnection.CurrentTransaction.StoreTransaction;
                                commandText.Connection = entityConnection.StoreConnection;

                                if (dynamicCommand.Translator.CommandTimeout.HasValue)
                                {
                                    commandText.CommandTimeout = dynamicCommand.Translator.CommandTimeout.Value;

                                    if (batchIsStarting)
                                    {
                                        batchCommandExecutor.CommandTimeout = dynamicCommand.Translator.CommandTimeout.Value;
                                    }
                                }

                                if (batchIsStarting)
                                {
                                    batchCommandExecutor.SetConnectionAndTransaction(commandText.Connection, commandText.Transaction);
                                    batchCommandExecutor.Interception = commandText;
                                }

                                if (!dynamicCommand.ModificationCommandTree.HasReader)
                                {
                                    // Append a sql statment to retrieve the rows affected so that the normal reader processing can happend. 
                                    commandText.CommandText += Environment.NewLine + "SELECT @@ROWCOUNT";
                                }

                                // This is the same queuing logic as the synchronous path, but the
                                // callback is asynchronous and uses the caller's cancellation
                                // token for every read.
                                batchCommandExecutor.AddCommandWithAsyncReader(batchCommandExecutor.UnwrapSqlCommand(commandText.Command), async reader =>
                                {
                                    if (dynamicCommand.ModificationCommandTree.HasReader)
                                    {
                                        var rowsAffected = 0;

                                        if (await reader.ReadAsync(cancellationToken).WithCurrentCulture())
                                        {
                                            rowsAffected++;

                                            var members = TypeHelpers.GetAllStructuralMembers(dynamicCommand.CurrentValues.StructuralType);

                                            for (var ordinal = 0; ordinal < reader.FieldCount; ordinal++)
                                            {
                                                var columnName = reader.GetName(ordinal);
                                                var member = members[columnName];
                                                object value = null;

                                                // The DBNull check is awaited only for spatial
                                                // members, so a spatial column is materialized only
                                                // when it is both spatial and not null.
                                                var isSpatialValue = Helper.IsSpatialType(member.TypeUsage);
                                                if (isSpatialValue)
                                                {
                                                    isSpatialValue = !await reader.IsDBNullAsync(ordinal, cancellationToken).WithCurrentCulture();
                                                }

                                                if (isSpatialValue)
                                                {
                                                    value = await SpatialHelpers.GetSpatialValueAsync(translator.MetadataWorkspace, reader, member.TypeUsage, ordinal, cancellationToken).WithCurrentCulture();
                                                }
                                                else
                                                {
                                                    // Non-spatial values, and null spatial values, are
                                                    // read as object through GetFieldValueAsync.
                                                    value = await reader.GetFieldValueAsync<object>(ordinal, cancellationToken).WithCurrentCulture();
                                                }

                                                var columnOrdinal = members.IndexOf(member);
                                                var result = dynamicCommand.CurrentValues.GetMemberValue(columnOrdinal);
                                                generatedValues.Add(new KeyValuePair<PropagatorResult, object>(result, value));

                                                var identifier = result.Identifier;
                                                if (identifier != -1)
                                                {
                                                    identifierValues.Add(identifier, value);
                                                }
                                            }
                                        }

                                        translator.ValidateRowsAffected(rowsAffected, command);
                                        return;
                                    }

                                    // Unlike the synchronous callback, this path uses if/else
                                    // instead of an early return. A missing row-count row still
                                    // throws.
                                    if (!(reader is InterceptableDbCommand.NullDataReader))
                                    {
                                        if (await reader.ReadAsync(cancellationToken).WithCurrentCulture())
                                        {
                                            var rowsAffected = reader.GetInt32(0);
                                            translator.ValidateRowsAffected(rowsAffected, command);
                                        }
                                        else
                                        {
                                            throw new Exception("A general error occured. Please report information to help us to debug this error at: info@vendor.example");
                                        }
                                    }
                                });
                            }
                            else
                            {
                                // Pending commands are awaited to completion before the stored
                                // procedure starts, which keeps the batch order.
                                if (batchCommandExecutor != null)
                                {
                                    await batchCommandExecutor.ExecuteBatchAsync(cancellationToken).WithCurrentCulture();
                                    batchCommandExecutor = null;
                                }

                                var rowsAffected = await command.ExecuteAsync(identifierValues, generatedValues, cancellationToken).WithCurrentCulture();
                                translator.ValidateRowsAffected(rowsAffected, command);
                            }
                        }

                        continue;
                    }

                    // The same flush-before-direct-execution rule as the synchronous loop applies
                    // here.
                    if (batchCommandExecutor != null)
                    {
                        await batchCommandExecutor.ExecuteBatchAsync(cancellationToken).WithCurrentCulture();
                        batchCommandExecutor = null;
                    }

                    {
                        long rowsAffected = await command.ExecuteAsync(identifierValues, generatedValues, cancellationToken).WithCurrentCulture();
                        translator.ValidateRowsAffected(rowsAffected, command);
                    }
                }

                if (batchCommandExecutor != null)
                {
                    // The last queued commands of the batch are awaited here. Their callbacks fill
                    // the maps during this call.
                    await batchCommandExecutor.ExecuteBatchAsync(cancellationToken).WithCurrentCulture();
                }
            }
        }
        catch (Exception ex)
        {
            // The wrapping rule is the same as in ExecuteBatches. Any OperationCanceledException
            // raised by the token also passes through this filter.
            if (ex.RequiresContext())
            {
                throw new UpdateException(Strings.Update_GeneralExecutionException, ex, (from e in translator.DetermineStateEntriesFromSource(lastCommand).Cast<ObjectStateEntry>()
                                                                                         select e).Distinct());
            }

            throw;
        }
    }

    #endregion

    #region ' Tools '

    /// <summary>
    /// Sorts the given graph topologically in a leveled manner. Vertices that become ready together
    /// are grouped into one level; a level started by a non-insert dynamic command is carried over
    /// and placed ahead of the next level.
    /// </summary>
    /// <typeparam name="T">Vertex type</typeparam>
    /// <param name="graph">Vertex and edge map</param>
    /// <param name="sortedVertices">Sorted vertices result</param>
    /// <param name="cycleExists">Unsorted vertex result</param>
    /// <returns>True if graph nodes could be sorted topologically; otherwise false if cycle exists in the graph</returns>
    internal static bool TryOrderBatches<T>(Graph<T> graph, out List<List<T>> sortedVertices, out IEnumerable<T> cycleExists)
    {
        // The graph's own collections are used and changed in place: vertices, predecessor counts
        // and successor entries are consumed. The graph is therefore spent after the call, and
        // Vertices must really be a HashSet<T> or the cast throws.
        var remainingVertices = (HashSet<T>)graph.Vertices;
        var predecessorCounts = graph.PredecessorCounts;
        var successorMap = graph.SuccessorMap;

        // Initialize the ready list with vertices that have 0 or missing in degree
        var sortedList = new SortedSet<T>(Comparer<T>.Default);
        // A vertex with no count entry is treated as having no predecessors. The SortedSet hands
        // vertices out in Comparer<T>.Default order, so that comparer decides the order within a
        // level.
        foreach (var vertex in remainingVertices)
        {
            int inDegree;
            if (!predecessorCounts.TryGetValue(vertex, out inDegree) || inDegree == 0)
            {
                sortedList.Add(vertex);
            }
        }

        var result = new List<List<T>>();
        // This holds a level that was cut short by a non-insert dynamic command. Its vertices are
        // prepended to the next level instead of becoming a level of their own.
        var currentEmptyIndegreeList = new List<T>();

        // If a cycle is present in the graph, the ready list will turn out to be empty while
        // remainingVertices won't be empty. We return false in such case.
        while (sortedList.Count > 0)
        {
            // The list of nodes that become ready once the current level has been processed.
            var newEligibleVertices = new List<T>();

            // The list of nodes in the current level, starting with any carried over level.
            var currentLevel = new List<T>();

            // For example, take A as a non-insert dynamic command, B and C as other vertices, and
            // an edge from A to D. If the comparer puts A first, the first pass takes only A,
            // carries [A] over, and leaves B and C ready. The second pass starts with [A], takes
            // B, C and the now-ready D, and the result is [[A, B, C, D]].
            if (currentEmptyIndegreeList.Count > 0)
            {
                currentLevel.AddRange(currentEmptyIndegreeList);
            }
            currentEmptyIndegreeList = new List<T>();

            // The value is null until the first vertex of this pass has been examined. After that
            // it stays fixed, so only the first vertex can stop a pass.
            bool? commandQueued = null;

            while (sortedList.Count > 0)
            {
                // Vertices that become ready during this pass are not added to sortedList until
                // the pass ends. A level therefore holds only what was ready when the pass
                // started, plus any carried-over vertices.
                var vertex = sortedList.Min;
                sortedList.Remove(vertex);

                // Traverse each child and reduce indegree
                HashSet<T> children;
                if (successorMap.TryGetValue(vertex, out children))
                {
                    foreach (var child in children)
                    {
                        // Every child in the successor map is expected to have a count entry. A
                        // count reaching 0 makes the child eligible for the next pass.
                        var childInDegree = predecessorCounts[child] - 1;
                        predecessorCounts[child] = childInDegree;

                        // If child has no other indegree, add the child to the new empty indegree
                        if (childInDegree == 0)
                        {
                            newEligibleVertices.Add(child);
                        }
                    }
                    // The successor entry is removed once its edges have been counted, so the same
                    // edges are never decremented twice.
                    successorMap.Remove(vertex);
                }

                currentLevel.Add(vertex);
                remainingVertices.Remove(vertex);

                // The first vertex of a level decides whether the level stops here: a dynamic
                // command that is not an insert is kept on its own.
                if (commandQueued == null)
                {
                    var command = vertex as DynamicUpdateCommand;
                    // Inserts and non-dynamic vertices never stop a pass. A non-insert dynamic
                    // command stops it right after being added, and the remaining ready vertices
                    // stay in sortedList for the next pass.
                    commandQueued = command != null && command.Operator != ModificationOperator.Insert;
                    if (commandQueued.Value)
                    {
                        break;
                    }
                }
            }

            // A stopped level is not emitted yet. Carried levels can accumulate if the next pass
            // also starts with a non-insert dynamic command.
            if (commandQueued != null && commandQueued.Value)
            {
                // Carry this level over so that it is placed ahead of the next level.
                currentEmptyIndegreeList.AddRange(currentLevel);
            }
            else
            {
                result.Add(currentLevel);
            }

            // Newly ready vertices join the leftovers of a stopped pass. The SortedSet ignores
            // duplicates.
            if (newEligibleVertices.Count > 0)
            {
                newEligibleVertices.ForEach(v => sortedList.Add(v));
            }
        }

        // If the ready set runs out while a level is still carried, that level becomes the final
        // one. For example, a graph holding only one non-insert dynamic command yields [[that
        // command]].
        if (currentEmptyIndegreeList.Count > 0)
        {
            result.Add(currentEmptyIndegreeList);
        }

        // Every vertex was placed, so no cycle exists. An empty graph also ends here, with an
        // empty result and true.
        if (remainingVertices.Count == 0)
        {
            sortedVertices = result;
            cycleExists = Enumerable.Empty<T>();
            return true;
        }

        // The levels built so far are still returned. The vertices left unplaced, which are the
        // graph's own set, are reported as the part that could not be ordered.
        sortedVertices = result;
        cycleExists = remainingVertices;
        return false;
    }

    #endregion
}
