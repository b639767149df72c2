/*
 * Runs lists of BulkContext actions against a DbConnection, choosing a path by each action's Kind
 * and its operation's ActionType. Execute is the core loop: it may hand the list to a parallel or
 * chunked run, opens one connection scope and an optional transaction, slices Query and Bulk
 * actions into batches whose commands are built by the Prepare/Populate/Finish hooks, and turns
 * provider errors into explanatory exceptions. The other Execute, Build and Plan methods gather
 * commands from several actions, often through each action's own BulkOperation.Executor.Context,
 * into SqlCommandSet instances so they run together, with optional callbacks that receive a result
 * DataTable. The empty virtual methods are the hooks a derived executor overrides to produce
 * provider-specific SQL. Shared state travels on BulkContext: StartIndex, EndIndex, Source,
 * BatchSize, Transaction and ConnectionScope are rewritten for each batch and read back by the
 * hooks and callbacks.
 */
using System;
#pragma warning disable CA1050 // deklarer i navneområde
#pragma warning disable CA1303 // Indsæt ikke tale-literals i lokaliseret tekst

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.Data.SqlClient;
using PlannedCommand = System.Tuple<System.Data.Common.DbCommand, System.Action<System.Data.DataTable>, int>;
using CommandWithCallback = System.Tuple<System.Data.Common.DbCommand, System.Action<System.Data.DataTable>>;

/// <summary>
/// Every hook in this base returns null or does nothing, so the orchestration methods do useful
/// work only through a subclass or through the Executor.Context of each action's BulkOperation,
/// which several methods call instead of this instance.
/// </summary>
internal class BulkExecutor
{
  internal static bool IsEnabled = true;

  /// <summary>
  /// Called by Execute only on failure paths: inside the batch loop when ErrorMode tolerates the
  /// error and ldf is set, and in the SQL Server error path for actions with ldf set whose ldg is
  /// still false.
  /// </summary>
  public virtual void OnActionFinished(BulkContext action)
  {
  }

  public virtual DbCommand BuildCommand(BulkContext action, DbCommand command)
  {
    return null;
  }

  public virtual DbCommand BuildCommand(BulkContext action)
  {
    return null;
  }

  public virtual void OnResultTable(DataTable table)
  {
  }

  /// <summary>
  /// Execute routes ActionKind.Custom actions here once, after ConnectionScope and Transaction have
  /// been assigned.
  /// </summary>
  public virtual void OnCustomAction(BulkContext action)
  {
  }

  /// <summary>
  /// Runs a mixed list in a fixed order: all Retrieve commands in one command set, then each
  /// Prepared action alone through its own executor context, then a possible hand-off to a parallel
  /// or chunked run, then each Simple action followed by its operation callbacks. actions must be
  /// non-empty, because actions[0] supplies the timeout and logging settings even when no Retrieve
  /// action exists.
  /// </summary>
  public void ExecuteOperations(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var commands = new List<DbCommand>();
    foreach (var action in actions.Where(x => x.Kind == ActionKind.Retrieve))
    {
      var command = connection.CreateCommand();
      // The returned command is ignored, so the retrieve hook must fill the command it is given
      // rather than return a new one.
      action.BulkOperation.Executor.Context.GenerateRetrieveCommand(action, command);
      commands.Add(command);
    }
    // All Retrieve commands run before any Prepared or Simple action in this method.
    ExecuteCommands(connection, transaction, actions[0], commands);

    var prepared = new List<BulkContext>();
    foreach (var action in actions.Where(x => x.Kind == ActionKind.Prepared))
    {
      action.Transaction = transaction;
      action.BulkOperation.Connection = connection;
      // Each Prepared action gets a fresh RetryingConnectionInit over the shared connection and
      // transaction, which becomes the connection scope its executor uses.
      action.ConnectionScope = new RetryingConnectionInit(action.BulkOperation);
      prepared.Add(action);
    }

    prepared.ForEach(action =>
    {
      // Each call gets a one-element list, so Execute takes the connection scope and transaction
      // settings from that action alone.
      action.BulkOperation.Executor.Context.Execute(new List<BulkContext> { action });
    });

    // TryRunParallel decides only from actions[0].Kind, so this succeeds only when the first
    // action is Parallel; it then runs every action's lcy, and a true result ends this method
    // before any Simple action runs.
    if (actions.Where(x => x.Kind == ActionKind.Parallel).Any(x => x.BulkOperation.Executor.Context.TryRunParallel(actions)))
    {
      return;
    }
    // The same rule applies to chunked runs: TryRunChunked looks only at actions[0].
    if (actions.Where(x => x.Kind == ActionKind.Chunked).Any(x => x.BulkOperation.Executor.Context.TryRunChunked(actions)))
    {
      return;
    }

    var simpleActions = new List<BulkContext>();
    foreach (var action in actions.Where(x => x.Kind == ActionKind.Simple))
    {
      action.Transaction = transaction;
      action.BulkOperation.Connection = connection;
      action.ConnectionScope = new RetryingConnectionInit(action.BulkOperation);
      simpleActions.Add(action);
    }

    // Callbacks for each Simple action run as soon as it completes, before the next Simple action
    // starts.
    simpleActions.ForEach(action =>
    {
      action.BulkOperation.Executor.Context.Execute(new List<BulkContext> { action });
      InvokeOperationCallbacks(action.BulkOperation);
    });
  }

  /// <summary>
  /// Builds one command per Synchronize action through this instance, not the action's executor
  /// context, and runs them all in one command set; actions[0] must exist for the settings.
  /// </summary>
  public void ExecuteAuxiliary(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var commands = new List<DbCommand>();
    foreach (var action in actions.Where(x => x.Kind == ActionKind.Synchronize))
    {
      var command = connection.CreateCommand();
      // The command returned by the hook is what gets queued, replacing the one just created.
      command = GenerateSynchronizeCommand(action, command);
      commands.Add(command);
    }
    ExecuteCommands(connection, transaction, actions[0], commands);
  }

  /// <summary>
  /// Slices every Query or Bulk action into BatchSize-sized windows and builds one command per
  /// window through the action's executor context, returning each command with an optional result
  /// callback and its row count. Example: lcw.Count 250 and BatchSize 100 give windows 0–99,
  /// 100–199 and 200–249 with counts 100, 100 and 50. The loop body runs before the first test, so
  /// a source with Count 0 still yields one command whose count is 0.
  /// </summary>
  public List<PlannedCommand> PlanBatches(DbConnection connection, List<BulkContext> actions)
  {
    var result = new List<PlannedCommand>();

    foreach (var action in actions.Where(x => x.Kind == ActionKind.Query || x.Kind == ActionKind.Bulk))
    {
      var start = 0;
      var offset = 0;
      var hasMore = true;

      while (hasMore)
      {
        // Source, StartIndex and EndIndex are written on the shared action before the hooks run,
        // so the hooks see the current window.
        action.Source = action.lcw;

        var batchStart = start;
        // EndIndex is inclusive: the window stops at start + BatchSize - 1 or at the last source
        // row, whichever is lower; offset stays 0 here.
        var batchEnd = Math.Min(start + action.BatchSize, offset + action.Source.Count) - 1;
        action.StartIndex = batchStart;
        action.EndIndex = batchEnd;

        var command = connection.CreateCommand();
        Action<DataTable> callback = null;

        if (action.BulkOperation.ActionType == BulkOperationActionType.Insert)
        {
          action.BulkOperation.Executor.Context.PrepareInsert(action, command);
          action.BulkOperation.Executor.Context.PopulateInsert(action, command);

          // A callback is attached only when rows-affected validation is requested or lpg has
          // entries; without one, the command's result table gets no handling from this method.
          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnInsertResult(action, table);
              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Merge)
        {
          action.BulkOperation.Executor.Context.PrepareMerge(action, command);
          action.BulkOperation.Executor.Context.PopulateMerge(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnMergeResult(action, table);
              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Update)
        {
          action.BulkOperation.Executor.Context.PrepareUpdate(action, command);
          action.BulkOperation.Executor.Context.PopulateUpdate(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnUpdateResult(action, table);

              // With lqn set, a result with fewer rows than the window covers throws
              // DbBulkOperationConcurrencyException carrying the table, the source and the window
              // bounds; on success ResultTable is cleared.
              if (action.BulkOperation.Context.lqn)
              {
                var expectedRows = action.EndIndex - action.StartIndex + 1;
                if (table.Rows.Count < expectedRows)
                {
                  throw new DbBulkOperationConcurrencyException(table, action.Source, action.StartIndex, action.EndIndex);
                }

                action.ResultTable = null;
              }

              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
          action.BulkOperation.Executor.Context.PrepareDelete(action, command);
          action.BulkOperation.Executor.Context.PopulateDelete(action, command);

          // Delete attaches its callback on rows-affected validation or lqn, unlike Insert, Merge
          // and Update, which test lpg.
          if (action.BulkOperation.RequiresRowsAffectedValidation || action.BulkOperation.Context.lqn)
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnDeleteResult(action, table);

              if (action.BulkOperation.Context.lqn)
              {
                var expectedRows = action.EndIndex - action.StartIndex + 1;
                if (table.Rows.Count < expectedRows)
                {
                  throw new DbBulkOperationConcurrencyException(table, action.Source, action.StartIndex, action.EndIndex);
                }

                action.ResultTable = null;
              }

              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }

        // Item3 is the window's row count; ExecuteGroupedBatches sums these to size its groups.
        result.Add(new PlannedCommand(command, callback, action.EndIndex - action.StartIndex + 1));
        start += action.BatchSize;
        hasMore = start < action.lcw.Count;
      }
    }

    return result;
  }

  /// <summary>
  /// Plans all batches, runs each batch whose row count reaches los on its own, and packs the
  /// smaller ones into groups that each run as one command set. A group stays within los rows in
  /// total and below CombineMaxCommandValue commands, and big and small batches are mixed in the
  /// same group.
  /// </summary>
  public void ExecuteGroupedBatches(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var batches = PlanBatches(connection, actions);
    int maxBatchSize = actions[0].BulkOperation.Context.los;
    int rowLimit = actions[0].BulkOperation.CombineMaxCommandValue;

    // A batch may join a group only if the group has fewer than rowLimit commands and the summed
    // row counts, including the new batch, stay at or under maxBatchSize.
    Func<List<PlannedCommand>, PlannedCommand, bool> fitsWithinBatch = (group, batch) =>
      batch != null && group.Count < rowLimit && group.Sum(x => x.Item3) + batch.Item3 <= maxBatchSize;

    // Batches at or above maxBatchSize can never join a group, so each runs alone with its own
    // command set before any group.
    foreach (var batch in batches.Where(x => x.Item3 >= maxBatchSize))
    {
      ExecuteCommandTuple(connection, transaction, actions[0], batch);
    }

    var smallBatches = batches.Where(x => x.Item3 < maxBatchSize).ToList();
    if (smallBatches.Count <= 0)
    {
      return;
    }

    var groups = new List<List<PlannedCommand>>();
    var groupSize = 0;

    // groupSize splits the small batches into large and little ones: maxBatchSize 500 gives 50, 60
    // gives 12, 10 gives 2, and 2 or less gives 0, which puts every small batch in the large list.
    if (maxBatchSize >= 100)
    {
      groupSize = maxBatchSize / 10;
    }
    else if (maxBatchSize >= 20)
    {
      groupSize = maxBatchSize / 5;
    }
    else if (maxBatchSize > 2)
    {
      groupSize = 2;
    }

    var largeBatches = new List<PlannedCommand>();
    var littleBatches = new List<PlannedCommand>();
    // Large batches are taken biggest first and little ones smallest first, so each group starts
    // with its biggest remaining batch and tops up with the smallest.
    largeBatches.AddRange(smallBatches.Where(x => x.Item3 >= groupSize).OrderByDescending(x => x.Item3));
    littleBatches.AddRange(smallBatches.Where(x => x.Item3 < groupSize).OrderBy(x => x.Item3));

    // Example with maxBatchSize 500 (groupSize 50) and rowLimit 2: batches of 120, 60, 10 and 5
    // rows give large [120, 60] and little [5, 10]; the first group is [120, 5], since a third
    // command would reach the limit, and the second is [60, 10].
    while (largeBatches.Count > 0 || littleBatches.Count > 0)
    {
      var group = new List<PlannedCommand>();

      while (largeBatches.Count > 0)
      {
        var large = largeBatches.First();
        // The first batch of a group is always accepted, so each pass of the outer loop takes at
        // least one large batch while any remain.
        if (group.Count != 0 && fitsWithinBatch(group, large) == false)
        {
          break;
        }

        group.Add(large);
        largeBatches.RemoveAt(0);

        if (littleBatches.Count <= 0)
        {
          continue;
        }

        // After each large batch one little batch is tried; if it does not fit, the group is
        // closed even if a later large batch might still fit.
        var little = littleBatches.First();
        if (fitsWithinBatch(group, little) == false)
        {
          break;
        }

        group.Add(little);
        littleBatches.RemoveAt(0);
      }

      // Once the large batches are used up or the group is closed on them, the remaining room is
      // filled with little batches in ascending size.
      while (littleBatches.Count > 0)
      {
        var little = littleBatches.First();
        if (fitsWithinBatch(group, little) == false)
        {
          break;
        }

        group.Add(little);
        littleBatches.RemoveAt(0);
      }

      groups.Add(group);
    }

    foreach (var group in groups)
    {
      // forceOutput is true for every group if any action in the whole list sets
      // ForceOutputFromUnmodifiedRow.
      ExecuteCommandSet(connection, transaction, actions[0], group, actions.Any(x => x.BulkOperation.ForceOutputFromUnmodifiedRow));
    }
  }

  /// <summary>
  /// Runs one planned command with its callback in its own command set, using the timeout lot and
  /// the SQL-time logging and bulk checks of the given action's operation; the row count in Item3
  /// is not read here.
  /// </summary>
  public void ExecuteCommandTuple(DbConnection connection, DbTransaction transaction, BulkContext action, PlannedCommand command)
  {
    var commandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };
    commandSet.CommandTimeout = action.BulkOperation.Context.lot;

    if (action.BulkOperation.ShouldTrackSqlTime())
    {
      commandSet.LogBulkOperation = action.BulkOperation;
    }

    commandSet.CheckSqlServerBulkOperations = action.BulkOperation;

    commandSet.Add(command.Item1, command.Item2);
    commandSet.Execute(false);
  }

  /// <summary>
  /// Same setup as ExecuteCommandTuple, but queues several commands in list order and passes
  /// forceOutput to Execute.
  /// </summary>
  public void ExecuteCommandSet(DbConnection connection, DbTransaction transaction, BulkContext action, List<PlannedCommand> commands, bool forceOutput)
  {
    var commandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };
    commandSet.CommandTimeout = action.BulkOperation.Context.lot;

    if (action.BulkOperation.ShouldTrackSqlTime())
    {
      commandSet.LogBulkOperation = action.BulkOperation;
    }

    commandSet.CheckSqlServerBulkOperations = action.BulkOperation;

    foreach (var command in commands)
    {
      commandSet.Add(command.Item1, command.Item2);
    }

    commandSet.Execute(forceOutput);
  }

  /// <summary>
  /// Queues plain commands without callbacks; timeout and logging come from action only when there
  /// is at least one command, and Execute is still called on an empty set. Unlike the tuple
  /// variants it does not set CheckSqlServerBulkOperations.
  /// </summary>
  public void ExecuteCommands(DbConnection connection, DbTransaction transaction, BulkContext action, List<DbCommand> commands)
  {
    var commandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };

    if (commands.Count > 0)
    {
      commandSet.CommandTimeout = action.BulkOperation.Context.lot;

      if (action.BulkOperation.ShouldTrackSqlTime())
      {
        commandSet.LogBulkOperation = action.BulkOperation;
      }
    }

    foreach (var command in commands)
    {
      commandSet.Add(command);
    }

    commandSet.Execute(false);
  }

  /// <summary>
  /// Runs the per-operation completion steps in a fixed order: the audit entries are copied, then
  /// BulkOperationExecutedValue runs, then AfterExecuteCallback; a null delegate is skipped.
  /// </summary>
  public void InvokeOperationCallbacks(BulkOperation operation)
  {
    if (operation.IsAuditDisabled)
    {
      // AuditEntries2 is replaced by a snapshot of AuditBag unless IsAuditAppendOnly is set and a
      // list already exists, in which case the snapshot is appended to it.
      if (operation.IsAuditAppendOnly == false || operation.AuditEntries2 == null)
      {
        operation.AuditEntries2 = operation.AuditBag.ToList();
      }
      else
      {
        operation.AuditEntries2.AddRange(operation.AuditBag.ToList());
      }
    }

    if (operation.BulkOperationExecutedValue != null)
    {
      operation.BulkOperationExecutedValue.Invoke(operation);
    }

    if (operation.AfterExecuteCallback != null)
    {
      operation.AfterExecuteCallback.Invoke(operation);
    }
  }

  /// <summary>
  /// Reads the parameters of an Entity Framework query through reflection over public and
  /// non-public members: InternalQuery on the IQueryable, then ObjectQuery on that, then its
  /// Parameters collection. Returns an empty list when the query type lacks InternalQuery or
  /// ObjectQuery, or when ToTraceString or Parameters is not found.
  /// </summary>
  public List<Tuple<string, Type, object>> ExtractQueryParameters(IQueryable query)
  {
    var result = new List<Tuple<string, Type, object>>();

    // Get the InternalQuery property.
    var internalQueryField = query.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
    if (internalQueryField == null)
    {
      return result;
    }
    var internalQuery = internalQueryField.GetValue(query, null);

    // Get the ObjectQuery property.
    var objectQueryField = internalQuery.GetType().GetProperty("ObjectQuery", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
    if (objectQueryField == null)
    {
      return result;
    }

    var objectQuery = objectQueryField.GetValue(internalQuery, null);

    // Get the ToTraceString method info.
    var toTraceStringMethodInfo = objectQuery.GetType().GetMethod("ToTraceString", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null);
    var parametersPropertyInfo = objectQuery.GetType().GetProperty("Parameters", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

    if (toTraceStringMethodInfo != null && parametersPropertyInfo != null)
    {
      // Only the side effects of ToTraceString matter here; the returned SQL text is thrown away
      // before Parameters is enumerated.
      toTraceStringMethodInfo.Invoke(objectQuery, new object[0]);

      foreach (ObjectParameter objectParameter in (ObjectParameterCollection)parametersPropertyInfo.GetValue(objectQuery, null))
      {
        object value = objectParameter.Value;
        string name = objectParameter.Name;
        Type clrType = objectParameter.ParameterType;

        // Enum parameters are reported with their underlying type, so an enum declared over int
        // yields typeof(int), while the value is passed on as the parameter holds it.
        if (objectParameter.ParameterType.IsEnum)
        {
          clrType = objectParameter.ParameterType.GetEnumUnderlyingType();
        }

        result.Add(new Tuple<string, Type, object>(name, clrType, value));
      }
    }

    return result;
  }

  /// <summary>
  /// Execute routes ActionKind.Simple actions here once each.
  /// </summary>
  public virtual void OnSimpleAction(BulkContext action)
  {
  }

  /// <summary>
  /// Execute calls the Prepare hooks only when the command must be rebuilt, after CommandText and
  /// Parameters were cleared; PlanBatches and BuildCommandBatches call them for every window on a
  /// new command.
  /// </summary>
  public virtual void PrepareDelete(BulkContext action, DbCommand command)
  {
  }

  /// <summary>
  /// In Execute, Populate and then Finish run for every batch, on the same command object that
  /// Prepare last built.
  /// </summary>
  public virtual void PopulateDelete(BulkContext action, DbCommand command)
  {
  }

  public virtual void FinishDelete(BulkContext action, DbCommand command)
  {
  }

  /// <summary>
  /// Receives the result table from the callbacks built in PlanBatches and BuildCommandBatches,
  /// before their lqn row-count check.
  /// </summary>
  public virtual void OnDeleteResult(BulkContext action, DataTable table)
  {
  }

  /// <summary>
  /// Execute sends Query actions of type DeleteFromQuery here instead of batching them.
  /// </summary>
  public virtual void OnDeleteFromQuery(BulkContext action)
  {
  }

  /// <summary>
  /// Called from Execute's non-SQL-Server error path for actions whose lde list has entries or
  /// whose ldq is set; unlike OnActionFinished there, the call is not wrapped in a try.
  /// </summary>
  public virtual void CleanupAction(BulkContext action)
  {
  }

  public virtual void PrepareInsert(BulkContext action, DbCommand command)
  {
  }

  public virtual void PopulateInsert(BulkContext action, DbCommand command)
  {
  }

  public virtual void FinishInsert(BulkContext action, DbCommand command)
  {
  }

  public virtual void OnInsertResult(BulkContext action, DataTable table)
  {
  }

  public virtual void PrepareMerge(BulkContext action, DbCommand command)
  {
  }

  public virtual void PopulateMerge(BulkContext action, DbCommand command)
  {
  }

  public virtual void FinishMerge(BulkContext action, DbCommand command)
  {
  }

  public virtual void OnMergeResult(BulkContext action, DataTable table)
  {
  }

  /// <summary>
  /// Runs once per batched action after its batch loop ends, including when the loop stopped on an
  /// empty reader block.
  /// </summary>
  public virtual void OnBatchCompleted(BulkContext action)
  {
  }

  /// <summary>
  /// Runs after each successful batch, before start advances and before any per-batch commit.
  /// </summary>
  public virtual void OnBatchProcessed(BulkContext action)
  {
  }

  /// <summary>
  /// Runs once per batched action after the reused command gets its timeout and transaction, before
  /// the first batch.
  /// </summary>
  public virtual void OnCommandCreated(BulkContext action)
  {
  }

  /// <summary>
  /// Runs for each batch after StartIndex, EndIndex and Source are set, before the command is
  /// rebuilt or filled.
  /// </summary>
  public virtual void OnBatchPrepared(BulkContext action)
  {
  }

  /// <summary>
  /// Called only for Synchronize actions, before the check that may skip their batch loop.
  /// </summary>
  public virtual void OnActionStarting(BulkContext action)
  {
  }

  /// <summary>
  /// Called after a Synchronize action's batch loop finishes; it is not reached when the action was
  /// skipped.
  /// </summary>
  public virtual void OnSynchronizeCompleted(BulkContext action)
  {
  }

  /// <summary>
  /// Callers in this class ignore the returned command and run the one they passed in.
  /// </summary>
  public virtual DbCommand GenerateRetrieveCommand(BulkContext action, DbCommand command)
  {
    return null;
  }

  public virtual DbCommand GenerateRetrieveCommand(BulkContext action)
  {
    return null;
  }

  public virtual void OnRetrieveAction(BulkContext action)
  {
  }

  /// <summary>
  /// Callers in this class queue the returned command, not the one they passed in.
  /// </summary>
  public virtual DbCommand GenerateSynchronizeCommand(BulkContext action, DbCommand command)
  {
    return null;
  }

  public virtual DbCommand GenerateSynchronizeCommand(BulkContext action)
  {
    return null;
  }

  public virtual void OnSynchronizeAction(BulkContext action)
  {
  }

  /// <summary>
  /// Execute routes ActionKind.Prepared actions here once each.
  /// </summary>
  public virtual void OnPreparedAction(BulkContext action)
  {
  }

  public virtual void PrepareUpdate(BulkContext action, DbCommand command)
  {
  }

  public virtual void PopulateUpdate(BulkContext action, DbCommand command)
  {
  }

  public virtual void FinishUpdate(BulkContext action, DbCommand command)
  {
  }

  public virtual void OnUpdateResult(BulkContext action, DataTable table)
  {
  }

  /// <summary>
  /// Execute sends Query actions of type UpdateFromQuery here instead of batching them.
  /// </summary>
  public virtual void OnUpdateFromQuery(BulkContext action)
  {
  }

  /// <summary>
  /// Blocks the calling thread for BatchDelayIntervalValue; Execute calls it only before the second
  /// and later batches, and only when the value is positive.
  /// </summary>
  public void DelayBetweenBatches(BulkContext action, BulkOperation bulkOperation)
  {
    Thread.Sleep(bulkOperation.BatchDelayIntervalValue);
  }

  /// <summary>
  /// Decides only from actions[0].Kind; when that is Parallel, runs Execute on every action's lcy
  /// list concurrently and returns true once all have finished, with failures surfacing from
  /// Parallel.ForEach as an AggregateException.
  /// </summary>
  public bool TryRunParallel(List<BulkContext> actions)
  {
    if (actions[0].Kind == ActionKind.Parallel)
    {
      Parallel.ForEach(actions, action =>
      {
        Execute(action.lcy);
      });
      return true;
    }

    return false;
  }

  /// <summary>
  /// When actions[0] is Chunked, feeds its lcw to its lcy actions one ReadBatch at a time: each
  /// batch is assigned as lcw on every lcy action and Execute runs the whole lcy list, whose first
  /// action again decides on parallel or chunked runs. Returns true for a Chunked first action
  /// however many batches ran.
  /// </summary>
  public bool TryRunChunked(List<BulkContext> actions)
  {
    var action = actions[0];

    if (action.Kind != ActionKind.Chunked)
    {
      return false;
    }

    // With lcw.Count -1 the loop reads until ReadBatch returns null or a batch's mzn is below
    // BatchSize - 1; with BatchSize 100, a batch whose mzn is 99 leads to another read and one
    // whose mzn is 40 ends the loop.
    if (action.lcw.Count == -1)
    {
      BulkReaderSource batch;
      do
      {
        batch = action.lcw.ReadBatch(action.BatchSize);

        if (batch != null)
        {
          action.lcy.ForEach(obj =>
          {
            obj.lcw = batch;
          });

          Execute(action.lcy);
        }
      } while (batch != null && batch.mzn >= action.BatchSize - 1);
    }
    else if (action.lcw.Count > action.BatchSize)
    {
      // This loop ends only when lcw.mzn reaches Count - 1, so it depends on ReadBatch moving mzn
      // forward on lcw.
      while (action.lcw.mzn < action.lcw.Count - 1)
      {
        var batch = action.lcw.ReadBatch(action.BatchSize);

        action.lcy.ForEach(obj =>
        {
          obj.lcw = batch;
        });

        Execute(action.lcy);
      }
    }
    else
    {
      // Any other Count, at or below BatchSize, is read as a single batch.
      var batch = action.lcw.ReadBatch(action.BatchSize);

      action.lcy.ForEach(obj =>
      {
        obj.lcw = batch;
      });

      Execute(action.lcy);
    }

    return true;
  }

  public Dictionary<string, object> BuildPropertyBag(BulkOperation bulkOperation)
  {
    return null;
  }

  /// <summary>
  /// Flattens an update expression such as x =&gt; new T { A = 1, B = x.C } into allProperties:
  /// values that do not use a parameter of itemType are evaluated now, while those that do are
  /// stored as the Expression itself. Nested initializers add keys joined with underscores, so new
  /// T { Info = new U { Name = "a" } } stores the key Info_Name. A repeated key makes
  /// Dictionary.Add throw.
  /// </summary>
  public void CollectUpdateValues(Dictionary<string, object> allProperties, Type itemType, MemberInitExpression memberInitExpression, string prefix = "")
  {
    foreach (MemberBinding def in memberInitExpression.Bindings)
    {
      var name = def.Member.Name;
      var memberAssignment = def as MemberAssignment;

      // Only plain assignments are accepted; list bindings and nested member bindings throw.
      if (memberAssignment == null)
      {
        throw new Exception("Invalid Cast. The update expression MemberBinding must be of type MemberAssignment.");
      }

      if (memberAssignment.Expression.NodeType == ExpressionType.MemberInit)
      {
        // The nested initializer's own type becomes itemType for the recursive call, and the
        // prefix grows by the member name and an underscore.
        CollectUpdateValues(allProperties, memberAssignment.Expression.Type, (MemberInitExpression)memberAssignment.Expression, prefix + name + "_");
      }
      else
      {
        var expression = memberAssignment.Expression;
        var expressionFound = false;

        // ReplaceNodes is used only for the callback's side effect: each parameter is returned
        // unchanged, the result is ignored, and expressionFound becomes true if any parameter has
        // type itemType.
        ExpressionExtensions.ReplaceNodes<ParameterExpression>(expression, parameter =>
        {
          if (parameter.Type == itemType)
          {
            expressionFound = true;
          }

          return parameter;
        });

        if (expressionFound == false)
        {
          object objectValue;

          // Constants are read directly; any other expression free of the item parameter, such as
          // a method call or a captured variable, is compiled and invoked once here, so its value
          // is fixed at collection time and shared by all rows.
          if (expression.NodeType == ExpressionType.Constant)
          {
            var constantExpression = expression as ConstantExpression;

            if (constantExpression == null)
            {
              throw new Exception("Invalid Cast. The MemberAssignment expression is must be of type ConstantExpression.");
            }

            objectValue = constantExpression.Value;
          }
          else
          {
            // Evaluate the new fixed object: date, bool, string
            objectValue = Expression.Lambda(expression).Compile().DynamicInvoke();
          }

          allProperties.Add(prefix + name, objectValue);
        }
        else
        {
          // Expressions that reference the item are kept unevaluated.
          allProperties.Add(prefix + name, expression);
        }
      }
    }
  }

  /// <summary>
  /// Runs a list on one connection scope created from actions[0], unless TryRunParallel or
  /// TryRunChunked takes the list first. Each action gets the scope and transaction, then is
  /// batched (Query and Bulk kinds other than the FromQuery types) or sent to the hook for its
  /// kind, and ldg is set on each action that completes. A transaction begun here is committed
  /// after all actions; on failure it is rolled back and the error may be replaced by a more
  /// descriptive exception.
  /// </summary>
  public void Execute(List<BulkContext> actions)
  {
    var first = actions[0];
    // The license result is cached here so it is computed at most once per Execute call, on the
    // first batch that needs it.
    bool? isLicenseValid = null;

    if (TryRunParallel(actions))
    {
      return;
    }

    if (TryRunChunked(actions))
    {
      return;
    }

    using (var connectionHolder = CreateConnectionScope(first))
    {
      var transaction = first.BulkOperation.TransactionValue;
      var transactionHandled = false;

      // ByOperation and ByThread begin one transaction for the whole list here, and ByBatch begins
      // one per batch inside the loop; in any other mode TransactionValue is used as given and is
      // not committed or rolled back by this method.
      if (first.BulkOperation.InternalTransactionValue == InternalTransactionType.ByOperation || first.BulkOperation.InternalTransactionValue == InternalTransactionType.ByThread)
      {
        transaction = IsolatedTransactionFactory.BeginTransaction(connectionHolder.Connection, first.BulkOperation.IsolationLevel);
        transactionHandled = true;
      }

      try
      {
        foreach (var action in actions)
        {
          // Cancellation is checked before each action and again before each batch.
          action.BulkOperation.OperationCancelToken.ThrowIfCancellationRequested();
          action.ConnectionScope = connectionHolder;
          action.Transaction = transaction;
          var actionType = action.BulkOperation.ActionType;

          // DeleteFromQuery and UpdateFromQuery run as single hook calls even though their Kind is
          // Query.
          var isBatched = (action.Kind == ActionKind.Query || action.Kind == ActionKind.Bulk)
            && actionType != BulkOperationActionType.DeleteFromQuery
            && actionType != BulkOperationActionType.UpdateFromQuery;

          if (isBatched)
          {
            if (actionType == BulkOperationActionType.Synchronize)
            {
              OnActionStarting(action);

              // On the SQL Server provider family, a Synchronize with SynchronizeOnlyDeleteValue
              // skips the batch loop; continue also skips setting ldg for this action.
              if (action.BulkOperation.SynchronizeOnlyDeleteValue
                && (action.BulkOperation.Provider == ProviderType.SqlServer
                  || action.BulkOperation.Provider == ProviderType.GlimpseSqlServer
                  || action.BulkOperation.Provider == ProviderType.HibernatingRhinosAppenderSqlServer
                  || action.BulkOperation.Provider == ProviderType.MiniProfilerSqlServer))
              {
                continue;
              }
            }

            // start is the first row index of the current batch, count the row total for Bulk
            // actions, and nextBatch the block read for Query actions with lcw.Count -1;
            // retrySingle, retrySingleEnd and backupBatchSize track the row-by-row replay used by
            // RetrySingleAndContinue.
            var start = 0;
            var nextStart = 0;
            var count = 0;
            RowListCursor nextBatch = null;
            var hasMatch = true;
            var retrySingle = false;
            var retrySingleEnd = 0;
            var backupBatchSize = 0;

            // One command object is reused for all batches of the action and disposed after the
            // loop.
            using (var command = connectionHolder.Connection.CreateCommand())
            {
              command.CommandTimeout = action.BulkOperation.Context.lot;
              command.Transaction = action.Transaction;

              OnCommandCreated(action);

              if (action.Kind == ActionKind.Bulk)
              {
                // Bulk actions use lcw.Count when it is positive, otherwise mzn + 1; a lcw with
                // Count 0 and mzn 4 gives 5 rows.
                count = action.lcw.Count > 0 ? action.lcw.Count : action.lcw.mzn + 1;
              }

              while (hasMatch)
              {
                try
                {
                  action.BulkOperation.OperationCancelToken.ThrowIfCancellationRequested();

                  // With ByBatch, each pass begins its own transaction on the shared connection
                  // and attaches it to the reused command; it is committed after the batch
                  // succeeds or rolled back in the catch.
                  if (action.BulkOperation.InternalTransactionValue == InternalTransactionType.ByBatch)
                  {
                    transaction = IsolatedTransactionFactory.BeginTransaction(connectionHolder.Connection, action.BulkOperation.IsolationLevel);
                    command.Transaction = transaction;
                    transactionHandled = true;
                  }

                  // Query actions with lcw.Count -1 read their rows block by block through
                  // ReaderCursor; an empty block ends the loop before any command is built, and
                  // nextStart pins the block to the current start index.
                  if (action.Kind == ActionKind.Query && action.lcw.Count == -1)
                  {
                    nextStart = start;
                    nextBatch = ((ReaderCursor)action.lcw).ReadDataTable(action.BatchSize);

                    if (nextBatch.Count == 0)
                    {
                      break;
                    }
                  }

                  // No delay precedes the first batch.
                  if (start != 0 && action.BulkOperation.BatchDelayIntervalValue > 0)
                  {
                    DelayBetweenBatches(action, action.BulkOperation);
                  }

                  action.Source = nextBatch ?? action.lcw;
                  var batchStart = start;
                  // EndIndex is inclusive. For Query the cap is nextStart + Source.Count: with a
                  // reader block nextStart equals start, so a block of 37 rows at start 200 with
                  // BatchSize 100 gives end 236; otherwise nextStart is 0 and the cap is
                  // lcw.Count. For Bulk the cap is count.
                  var end = action.Kind == ActionKind.Query ? Math.Min(start + action.BatchSize, nextStart + action.Source.Count) - 1 : Math.Min(start + action.BatchSize, count) - 1;
                  action.StartIndex = batchStart;
                  action.EndIndex = end;

                  if (action.BulkOperation.IsSchemaCached)
                  {
                    // The check applies when IsSchemaCached is set and the batch does not end at
                    // index 0, so only a batch ending at index 0 passes without it; a false result
                    // throws before any SQL runs for this batch.
                    if (end != 0)
                    {
                      if (isLicenseValid.HasValue == false)
                      {
                        isLicenseValid = BulkOperationManager.IsCommunity == false && LicenseValidator.lle(action.BulkOperation.ProviderValue, action.BulkOperation.ExpandNestedProperties, action.BulkOperation._isDapperPlus, action.BulkOperation._isLinqToSql, false);
                      }
                      if (isLicenseValid.Value == false)
                      {
                        throw new Exception("Oops! Single[Action] is limited to one row. If you wish to use it with more than one row with the `IncludeGraph` option, an Entity Framework Extensions license is required: (https://bulk-toolkit.example/)");
                      }
                    }
                  }

                  if (action.BulkOperation.IsUpperCase)
                  {
                    if (action.BulkOperation.IsReadOnly == false)
                    {
                      throw new Exception("Oops! The 'IsReadOnly' option is currently incompatible with another option." + ExceptionMessage.PleaseReportTheIssue13() + ".");
                    }
                  }

                  // retrySingleEnd records the end of the batch tried at normal size; during a
                  // row-by-row replay it keeps that value so the replay knows where to stop.
                  if (action.BulkOperation.ErrorMode == ErrorModeType.RetrySingleAndContinue)
                  {
                    if (retrySingle == false)
                    {
                      retrySingleEnd = end;
                    }
                  }

                  OnBatchPrepared(action);

                  bool isSizeChanged;
                  // The command is rebuilt on the first batch, when row-index parameters are on,
                  // when the batch size differs from BatchSize, or during a single-row replay;
                  // otherwise Prepare is skipped and only Populate and Finish fill the previous
                  // command. With 250 rows and BatchSize 100, batch 0–99 is built, 100–199 reuses
                  // it, and 200–249 is rebuilt for 50 rows.
                  if (start != 0 && action.BulkOperation.CommandParameterAddRowIndexValue == false)
                  {
                    isSizeChanged = end - batchStart + 1 != action.BatchSize;
                  }
                  else
                  {
                    isSizeChanged = true;
                  }

                  var isGenerated = isSizeChanged || retrySingle;
                  if (isGenerated)
                  {
                    command.CommandText = "";

                    if (command.Parameters != null)
                    {
                      command.Parameters.Clear();
                    }
                  }

                  if (actionType == BulkOperationActionType.Insert)
                  {
                    if (isGenerated)
                    {
                      PrepareInsert(action, command);
                    }

                    PopulateInsert(action, command);
                    FinishInsert(action, command);
                  }
                  else if (actionType == BulkOperationActionType.Update)
                  {
                    if (isGenerated)
                    {
                      PrepareUpdate(action, command);
                    }

                    PopulateUpdate(action, command);
                    FinishUpdate(action, command);

                    // With lqn set, a ResultTable with fewer rows than the batch covers raises
                    // DbBulkOperationConcurrencyException; a null ResultTable skips the check, and
                    // the table is cleared so the next batch starts without it.
                    if (action.BulkOperation.Context.lqn)
                    {
                      var actionRecordCount = action.EndIndex - action.StartIndex + 1;
                      if (action.ResultTable != null && action.ResultTable.Rows.Count < actionRecordCount)
                      {
                        throw new DbBulkOperationConcurrencyException(action.ResultTable, action.Source, action.StartIndex, action.EndIndex);
                      }

                      action.ResultTable = null;
                    }
                  }
                  else if (actionType == BulkOperationActionType.Delete)
                  {
                    if (isGenerated)
                    {
                      PrepareDelete(action, command);
                    }

                    PopulateDelete(action, command);
                    FinishDelete(action, command);

                    if (action.BulkOperation.Context.lqn)
                    {
                      var actionRecordCount = action.EndIndex - action.StartIndex + 1;
                      if (action.ResultTable != null && action.ResultTable.Rows.Count < actionRecordCount)
                      {
                        throw new DbBulkOperationConcurrencyException(action.ResultTable, action.Source, action.StartIndex, action.EndIndex);
                      }

                      action.ResultTable = null;
                    }
                  }
                  else if (actionType == BulkOperationActionType.Merge || action.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
                  {
                    if (isGenerated)
                    {
                      PrepareMerge(action, command);
                    }

                    PopulateMerge(action, command);
                    FinishMerge(action, command);

                    if (action.BulkOperation.Context.lqn)
                    {
                      var actionRecordCount = action.EndIndex - action.StartIndex + 1;
                      if (action.ResultTable != null && action.ResultTable.Rows.Count < actionRecordCount)
                      {
                        throw new DbBulkOperationConcurrencyException(action.ResultTable, action.Source, action.StartIndex, action.EndIndex);
                      }

                      action.ResultTable = null;
                    }
                  }
                  else
                  {
                    // Any other ActionType fails the batch with this exception, which the catch
                    // below then handles according to ErrorMode.
                    throw new Exception("Unsupported Action");
                  }

                  OnBatchProcessed(action);

                  // start advances by the BatchSize in force, which is 1 during a replay.
                  start += action.BatchSize;

                  if (action.BulkOperation.InternalTransactionValue == InternalTransactionType.ByBatch)
                  {
                    command.Transaction.Commit();
                    transactionHandled = false;
                  }

                  // Reader-fed Query actions keep looping while the last block exists, ending only
                  // at the empty-block break above; other Query actions stop once start reaches
                  // lcw.Count.
                  if (action.Kind == ActionKind.Query)
                  {
                    hasMatch = start < action.lcw.Count || nextBatch != null;
                  }
                  else
                  {
                    hasMatch = start < count;
                  }

                  // A replay ends, and the saved BatchSize returns, once start passes the end of
                  // the failed batch: with BatchSize 100 and a failure on rows 200–299, rows 200
                  // to 299 run one at a time and BatchSize goes back to 100 at start 300.
                  if (retrySingle)
                  {
                    if (start > retrySingleEnd)
                    {
                      action.BatchSize = backupBatchSize;
                      retrySingle = false;
                    }
                  }
                }
                catch (Exception ex)
                {
                  // ThrowException rethrows to the outer catch, which handles the transaction and
                  // error messages; every other mode moves on to the next batch.
                  if (action.BulkOperation.ErrorMode == ErrorModeType.ThrowException)
                  {
                    throw;
                  }

                  if (action.ldf)
                  {
                    // OnActionFinished runs for every tolerated failure of an action with ldf set,
                    // including the one that starts a replay.
                    OnActionFinished(action);
                  }

                  // The first failure of a normal-size batch under RetrySingleAndContinue switches
                  // to single rows and retries from the same start without advancing it;
                  // reader-fed Query actions, where nextBatch is set, are not replayed.
                  if (nextBatch == null && action.BulkOperation.ErrorMode == ErrorModeType.RetrySingleAndContinue)
                  {
                    if (retrySingle == false)
                    {
                      retrySingle = true;
                      backupBatchSize = action.BatchSize;
                      action.BatchSize = 1;

                      // The failed batch's ByBatch transaction is rolled back before the replay
                      // begins.
                      if (action.BulkOperation.InternalTransactionValue == InternalTransactionType.ByBatch)
                      {
                        command.Transaction.Rollback();
                        transactionHandled = false;
                      }

                      continue;
                    }
                  }

                  // During a replay the failing row is recorded in Errors, created on first use,
                  // with its item taken from lcw, but only when lcw is an AccessorIterator; that
                  // row is then skipped.
                  if (retrySingle)
                  {
                    if (nextBatch == null)
                    {
                      if (action.BulkOperation.Errors == null)
                      {
                        action.BulkOperation.Errors = new List<BulkOperationError>();
                      }

                      if (action.lcw is AccessorIterator)
                      {
                        action.BulkOperation.Errors.Add(new BulkOperationError { Exception = ex, Record = action.lcw.GetItem(start) });
                      }
                    }
                  }

                  // The failed batch or row is skipped; the steps below repeat the success path's
                  // loop test and replay end, with a rollback in place of the ByBatch commit.
                  start += action.BatchSize;

                  if (action.BulkOperation.InternalTransactionValue == InternalTransactionType.ByBatch)
                  {
                    command.Transaction.Rollback();
                    transactionHandled = false;
                  }

                  if (action.Kind == ActionKind.Query)
                  {
                    hasMatch = start < action.lcw.Count || nextBatch != null;
                  }
                  else
                  {
                    hasMatch = start < count;
                  }

                  if (retrySingle)
                  {
                    if (start > retrySingleEnd)
                    {
                      action.BatchSize = backupBatchSize;
                      retrySingle = false;
                    }
                  }
                }
              }

              OnBatchCompleted(action);
            }

            if (actionType == BulkOperationActionType.Synchronize)
            {
              OnSynchronizeCompleted(action);
            }
          }
          else if (action.Kind == ActionKind.Query && actionType == BulkOperationActionType.DeleteFromQuery)
          {
            OnDeleteFromQuery(action);
          }
          else if (action.Kind == ActionKind.Query && actionType == BulkOperationActionType.UpdateFromQuery)
          {
            OnUpdateFromQuery(action);
          }
          else if (action.Kind == ActionKind.Simple)
          {
            OnSimpleAction(action);
          }
          else if (action.Kind == ActionKind.Retrieve)
          {
            OnRetrieveAction(action);
          }
          else if (action.Kind == ActionKind.Prepared)
          {
            OnPreparedAction(action);
          }
          else if (action.Kind == ActionKind.Synchronize)
          {
            OnSynchronizeAction(action);
          }
          else if (action.Kind == ActionKind.Custom)
          {
            OnCustomAction(action);
          }

          // ldg marks the action as completed; the SQL Server error path calls OnActionFinished
          // only for actions where it is still false.
          action.ldg = true;
        }

        // Under ByBatch the last successful batch already committed and cleared
        // transactionHandled, and a failed batch's rollback clears it too, so nothing is committed
        // here in that mode.
        if (transactionHandled && transaction.Connection != null)
        {
          transaction.Commit();
          transactionHandled = false;
        }

        return;
      }
      catch (Exception ex)
      {
        // SQL Server exceptions take their own path; all other exceptions, including DbExceptions
        // from other providers, go through cleanup and rollback below before being rethrown or
        // replaced.
        var dbException = ex as DbException;

        if (dbException != null && CoreExtensions.IsSqlServerException(dbException))
        {
          if (transactionHandled && transaction.Connection != null)
          {
            // Rollback failures are swallowed so that the original error, or its translation
            // below, is what the caller sees.
            try
            {
              transaction.Rollback();
            }
            catch
            {
            }
          }

          // Known error numbers become exceptions whose messages name the option to change, with
          // the original as inner exception; these throws happen before the OnActionFinished calls
          // and the logging further down.
          var errorNumber = CoreExtensions.GetSqlServerErrorNumber(dbException);

          // -2 is reported as a timeout with the current lot value; with ExpandNestedProperties
          // the message shows the call form for DeleteFromQuery, UpdateFromQuery or the save path,
          // otherwise a generic bulk-operation form.
          if (errorNumber == -2)
          {
            var timeout = actions[0].BulkOperation.Context.lot;

            if (actions[0].BulkOperation.ExpandNestedProperties)
            {
              if (actions[0].BulkOperation.ActionType == BulkOperationActionType.DeleteFromQuery)
              {
                throw new Exception(string.Format("A timeout error occured (Current Timeout = {0}). Please increase the timeout globally: ctx.Database.CommandTimeout = timeoutValue; or BulkOperationManager.BulkOperationBuilder = operation => operation.BatchTimeout = timeoutValue; or by operation: q.DeleteFromQuery(operation => operation.BatchTimeout = timeoutValue);", timeout), ex);
              }

              if (actions[0].BulkOperation.ActionType == BulkOperationActionType.UpdateFromQuery)
              {
                throw new Exception(string.Format("A timeout error occured (Current Timeout = {0}). Please increase the timeout globally: ctx.Database.CommandTimeout = timeoutValue; or BulkOperationManager.BulkOperationBuilder = operation => operation.BatchTimeout = timeoutValue; or by operation: q.UpdateFromQuery(expression, operation => operation.BatchTimeout = timeoutValue);", timeout), ex);
              }

              throw new Exception(string.Format("A timeout error occured (Current Timeout = {0}). Please increase the timeout globally: ctx.Database.CommandTimeout = timeoutValue; or BulkOperationManager.BulkOperationBuilder = operation => operation.BatchTimeout = timeoutValue; or by operation: db.BulkSaveChanges(operation => operation.BatchTimeout = timeoutValue);", timeout), ex);
            }

            throw new Exception(string.Format("A timeout error occured (Current Timeout = {0}). Please increase the timeout globally: BulkOperationManager.BulkOperationBuilder = operation => operation.BatchTimeout = timeoutValue; or by operation: bulkOperation.BatchTimeout = timeoutValue;", timeout), ex);
          }

          if (errorNumber == 8672)
          {
            // tableName is wrapped in quotes, so it is non-empty even when myy is empty; keyNames
            // lists each lpp entry's DefaultValue in quotes, and with no entries the message
            // without keys is used.
            var tableName = "'" + first.BulkOperation.Context.myy + "'";
            var keyNames = string.Join(", ", first.BulkOperation.Context.lpp.Select(x => "'" + x.DefaultValue + "'"));

            if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(keyNames))
            {
              throw new Exception(string.Format("An error occured because the primary key ({0}) specified is not unique for the table {1}, you can set the property 'AllowDuplicateKeys' to true to allow duplicate key. See the inner exception for details.", keyNames, tableName), ex);
            }

            if (!string.IsNullOrEmpty(tableName))
            {
              throw new Exception(string.Format("An error occured because the primary key specified is not unique for the table {0}, you can set the property 'AllowDuplicateKeys' to true to allow duplicate key. See the inner exception for details.", tableName), ex);
            }

            throw new Exception("An error occured because the primary key specified is not unique, you can set the property 'AllowDuplicateKeys' to true to allow duplicate key. See the inner exception for details.", ex);
          }

          if (errorNumber == 4186)
          {
            throw new Exception("An error occurred because the OUTPUT clause cannot reference a column with a function (https://msdn.microsoft.com/en-us/library/cc645595.aspx). You can fix this issue by enabling the following option: BulkOperationManager.ForceSelectOutput = true;", ex);
          }

          // This translation applies only when InsertIfNotExists is set; otherwise error 2627 goes
          // on to the generic handling below.
          if (first.BulkOperation.InsertIfNotExists && errorNumber == 2627)
          {
            throw new Exception("Oops! Duplicate keys have been found in the DataSource. The option `InsertIfNotExists` will insert data that doesn't exist in the database but doesn't check for a duplicate key within the list of entities to insert provided. You can use the option `AllowDuplicateKeys = true` to use only the latest entity for each unique key. See the inner exception for details.", ex);
          }

          // Actions that started (ldf) but did not complete (ldg false) get OnActionFinished, with
          // its failures ignored, before the error is logged and rethrown unchanged.
          foreach (var action in actions)
          {
            if (action.ldf && action.ldg == false)
            {
              try
              {
                OnActionFinished(action);
              }
              catch
              {
              }
            }
          }

          if (first.BulkOperation.ShouldTrackSqlTime())
          {
            first.BulkOperation.LogException(ex);
          }

          throw;
        }

        // On this path cleanup comes first, then rollback, then logging, then the MySQL and
        // PostgreSQL duplicate-key translations when InsertIfNotExists is set; anything else is
        // rethrown as is.
        foreach (var action in actions)
        {
          if (action.lde.Value.Count > 0 || action.ldq)
          {
            CleanupAction(action);
          }
        }

        if (transactionHandled && transaction.Connection != null)
        {
          try
          {
            transaction.Rollback();
          }
          catch
          {
          }
        }

        if (first.BulkOperation.ShouldTrackSqlTime())
        {
          first.BulkOperation.LogException(ex);
        }

        if (dbException != null && CoreExtensions.IsMySqlException(dbException))
        {
          if (first.BulkOperation.InsertIfNotExists && CoreExtensions.GetMySqlErrorNumber(dbException) == 1062)
          {
            throw new Exception("Oops! Duplicate keys have been found in the DataSource. The option `InsertIfNotExists` will insert data that doesn't exist in the database but doesn't check for a duplicate key within the list of entities to insert provided. You can use the option `AllowDuplicateKeys = true` to use only the latest entity for each unique key. See the inner exception for details.", ex);
          }
        }
        else if (dbException != null && CoreExtensions.IsPostgresException(dbException))
        {
          if (first.BulkOperation.InsertIfNotExists && CoreExtensions.GetPostgresErrorCode(dbException) == 23505)
          {
            throw new Exception("Oops! Duplicate keys have been found in the DataSource. The option `InsertIfNotExists` will insert data that doesn't exist in the database but doesn't check for a duplicate key within the list of entities to insert provided. You can use the option `AllowDuplicateKeys = true` to use only the latest entity for each unique key. See the inner exception for details.", ex);
          }
        }

        throw;
      }
    }
  }

  /// <summary>
  /// Execute disposes the returned holder at the end of its using block and takes Connection from
  /// it for commands and transactions.
  /// </summary>
  public virtual ConnectionHolder CreateConnectionScope(BulkContext action)
  {
    return null;
  }

  /// <summary>
  /// Runs two command sets in sequence on the same connection and transaction: first every Query
  /// action's batch commands with their result callbacks, then the Retrieve commands, which are
  /// built and run only after the first set has executed. Only the first set gets
  /// CheckSqlServerBulkOperations; both take timeout and logging from actions[0] and get no
  /// settings when the list is empty.
  /// </summary>
  public void ExecuteSqlCommandSets(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var batchCommands = BuildCommandBatches(connection, actions);
    var commandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };

    if (actions.Count > 0)
    {
      commandSet.CommandTimeout = actions[0].BulkOperation.Context.lot;

      if (actions[0].BulkOperation.ShouldTrackSqlTime())
      {
        commandSet.LogBulkOperation = actions[0].BulkOperation;
      }

      commandSet.CheckSqlServerBulkOperations = actions[0].BulkOperation;
    }

    foreach (var command in batchCommands)
    {
      commandSet.Add(command.Item1, command.Item2);
    }

    commandSet.Execute(false);

    var simpleCommands = BuildSimpleCommands(connection, actions);
    var simpleCommandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };

    if (actions.Count > 0)
    {
      simpleCommandSet.CommandTimeout = actions[0].BulkOperation.Context.lot;

      if (actions[0].BulkOperation.ShouldTrackSqlTime())
      {
        simpleCommandSet.LogBulkOperation = actions[0].BulkOperation;
      }
    }

    foreach (var command in simpleCommands)
    {
      simpleCommandSet.Add(command.Item1, command.Item2);
    }

    simpleCommandSet.Execute(false);
  }

  public void ExecuteDirectly(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    // All the work is done by DispatchActions.
    DispatchActions(connection, transaction, actions);
  }

  /// <summary>
  /// Builds Synchronize commands through BuildCommandList and runs them in one set; with an empty
  /// list the set gets no timeout or logging settings.
  /// </summary>
  public void ExecuteCommandList(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var commands = BuildCommandList(actions, connection);
    var commandSet = new SqlCommandSet { Connection = connection, Transaction = transaction };

    if (actions.Count > 0)
    {
      commandSet.CommandTimeout = actions[0].BulkOperation.Context.lot;

      if (actions[0].BulkOperation.ShouldTrackSqlTime())
      {
        commandSet.LogBulkOperation = actions[0].BulkOperation;
      }
    }

    foreach (var command in commands)
    {
      commandSet.Add(command);
    }

    commandSet.Execute(false);
  }

  /// <summary>
  /// Builds one command without a callback for each Retrieve action, through that action's executor
  /// context; the hook's return value is ignored.
  /// </summary>
  public List<CommandWithCallback> BuildSimpleCommands(DbConnection connection, List<BulkContext> actions)
  {
    var result = new List<CommandWithCallback>();

    foreach (var action in actions)
    {
      if (action.Kind != ActionKind.Retrieve)
      {
        continue;
      }

      var command = connection.CreateCommand();
      action.BulkOperation.Executor.Context.GenerateRetrieveCommand(action, command);
      result.Add(new CommandWithCallback(command, null));
    }

    return result;
  }

  /// <summary>
  /// Uses the same windowing and callback rules as PlanBatches, but only for Query actions and
  /// without a row count.
  /// </summary>
  public List<CommandWithCallback> BuildCommandBatches(DbConnection connection, List<BulkContext> actions)
  {
    var result = new List<CommandWithCallback>();

    foreach (var action in actions)
    {
      if (action.Kind != ActionKind.Query)
      {
        continue;
      }

      var start = 0;
      var offset = 0;
      var hasMore = true;

      while (hasMore)
      {
        action.Source = action.lcw;

        var batchStart = start;
        var batchEnd = Math.Min(start + action.BatchSize, offset + action.Source.Count) - 1;
        action.StartIndex = batchStart;
        action.EndIndex = batchEnd;

        var command = connection.CreateCommand();
        Action<DataTable> callback = null;

        if (action.BulkOperation.ActionType == BulkOperationActionType.Insert)
        {
          action.BulkOperation.Executor.Context.PrepareInsert(action, command);
          action.BulkOperation.Executor.Context.PopulateInsert(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnInsertResult(action, table);
              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Merge)
        {
          action.BulkOperation.Executor.Context.PrepareMerge(action, command);
          action.BulkOperation.Executor.Context.PopulateMerge(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnMergeResult(action, table);
              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Update)
        {
          action.BulkOperation.Executor.Context.PrepareUpdate(action, command);
          action.BulkOperation.Executor.Context.PopulateUpdate(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || (action.BulkOperation.Context.lpg.Count > 0 && action.BulkOperation.ActionType != BulkOperationActionType.Delete))
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnUpdateResult(action, table);

              if (action.BulkOperation.Context.lqn)
              {
                var expectedRows = action.EndIndex - action.StartIndex + 1;
                if (table.Rows.Count < expectedRows)
                {
                  throw new DbBulkOperationConcurrencyException(table, action.Source, action.StartIndex, action.EndIndex);
                }

                action.ResultTable = null;
              }

              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }
        else if (action.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
          action.BulkOperation.Executor.Context.PrepareDelete(action, command);
          action.BulkOperation.Executor.Context.PopulateDelete(action, command);

          if (action.BulkOperation.RequiresRowsAffectedValidation || action.BulkOperation.Context.lqn)
          {
            callback = table =>
            {
              action.BulkOperation.Executor.Context.OnDeleteResult(action, table);

              if (action.BulkOperation.Context.lqn)
              {
                var expectedRows = action.EndIndex - action.StartIndex + 1;
                if (table.Rows.Count < expectedRows)
                {
                  throw new DbBulkOperationConcurrencyException(table, action.Source, action.StartIndex, action.EndIndex);
                }

                action.ResultTable = null;
              }

              InvokeOperationCallbacks(action.BulkOperation);
            };
          }
        }

        result.Add(new CommandWithCallback(command, callback));
        start += action.BatchSize;
        // Looping stops once start reaches lcw.Count, so Count 250 with BatchSize 100 builds three
        // commands.
        hasMore = start < action.lcw.Count;
      }
    }

    return result;
  }

  /// <summary>
  /// Walks actions in order, giving Prepared, Simple and Bulk actions the shared transaction and a
  /// fresh RetryingConnectionInit and collecting them, then executes them one at a time; operation
  /// callbacks follow only Simple and Bulk actions.
  /// </summary>
  public void DispatchActions(DbConnection connection, DbTransaction transaction, List<BulkContext> actions)
  {
    var pending = new List<BulkContext>();

    foreach (var action in actions)
    {
      // TryRunParallel and TryRunChunked look only at actions[0], and a Parallel or Chunked action
      // is never added to pending. A true result returns at once, so actions already collected in
      // pending are not executed.
      if (action.Kind == ActionKind.Parallel)
      {
        if (action.BulkOperation.Executor.Context.TryRunParallel(actions))
        {
          return;
        }
      }

      if (action.Kind == ActionKind.Chunked)
      {
        if (action.BulkOperation.Executor.Context.TryRunChunked(actions))
        {
          return;
        }
      }

      if (action.Kind == ActionKind.Prepared)
      {
        action.Transaction = transaction;
        action.BulkOperation.Connection = connection;
        action.ConnectionScope = new RetryingConnectionInit(action.BulkOperation);
        pending.Add(action);
      }

      if (action.Kind == ActionKind.Simple)
      {
        action.Transaction = transaction;
        action.BulkOperation.Connection = connection;
        action.ConnectionScope = new RetryingConnectionInit(action.BulkOperation);
        pending.Add(action);
      }

      if (action.Kind == ActionKind.Bulk)
      {
        action.Transaction = transaction;
        action.BulkOperation.Connection = connection;
        action.ConnectionScope = new RetryingConnectionInit(action.BulkOperation);
        pending.Add(action);
      }
    }

    if (pending.Count > 0)
    {
      pending.ForEach(action =>
      {
        // Each pending action runs as a one-element list, so its own connection scope and
        // transaction settings apply.
        action.BulkOperation.Executor.Context.Execute(new List<BulkContext> { action });

        if (action.Kind == ActionKind.Simple || action.Kind == ActionKind.Bulk)
        {
          InvokeOperationCallbacks(action.BulkOperation);
        }
      });
    }
  }

  /// <summary>
  /// Uses this instance's GenerateSynchronizeCommand rather than the action's executor context, and
  /// queues the command it returns.
  /// </summary>
  public List<DbCommand> BuildCommandList(List<BulkContext> actions, DbConnection connection)
  {
    var result = new List<DbCommand>();

    foreach (var action in actions)
    {
      if (action.Kind != ActionKind.Synchronize)
      {
        continue;
      }

      var command = connection.CreateCommand();
      command = GenerateSynchronizeCommand(action, command);
      result.Add(command);
    }

    return result;
  }
}
