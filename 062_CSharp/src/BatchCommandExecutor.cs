/*
 * Queues SqlCommands with optional reader callbacks, merges them into as few multi-statement
 * SqlCommands as the server limits allow, and runs each merged command through the interception
 * pipeline. Callers fill the queue with the Add methods and assign Connection, Transaction and
 * Interception. SetConnectionAndTransaction and UnwrapSqlCommand extract the underlying SqlClient
 * objects from wrapper types. ExecuteBatch or ExecuteBatchAsync loads the server limits, lets
 * GroupCommands drain the queue into batches, and executes those batches in order. Inside a batch
 * every parameter is renamed to @zzz_n and some declared variables are renamed, so statements from
 * different commands do not clash. A batch that carries callbacks is read as a data reader whose
 * result sets go to the callbacks in turn; any other batch runs as a non-query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common.Utils;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Internal;
using System.Data.Entity.Utilities;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Represents a batch command executor
/// </summary>
public class BatchCommandExecutor
{
    #region Fields

    /// <summary>
    /// The queued commands with their result callbacks.
    /// </summary>
    public List<Tuple<SqlCommand, ResultCallbacks>> Commands = new List<Tuple<SqlCommand, ResultCallbacks>>();

    /// <summary>
    /// The command timeout.
    /// </summary>
    public int? CommandTimeout;

    /// <summary>
    /// The connection.
    /// </summary>
    public SqlConnection Connection;

    /// <summary>
    /// The limits of the server.
    /// </summary>
    public ServerLimits Limits;

    /// <summary>
    /// Stops the current batch when a command does not fit in it.
    /// </summary>
    public bool BatchingEnabled = true;

    /// <summary>
    /// Allows a statement that must run alone to be wrapped in an EXEC with a named parameter.
    /// </summary>
    public bool UseNamedParameters = true;

    /// <summary>
    /// The command providing the interception context and dispatchers.
    /// </summary>
    internal InterceptableDbCommand Interception;

    /// <summary>
    /// The transaction.
    /// </summary>
    public SqlTransaction Transaction;

    #endregion

    #region Methods

    /// <summary>
    /// Executes
    /// </summary>
    /// <exception cref="Exception">
    /// CommandText is missing for one of your commands.
    /// or
    /// A command is limited to {0} parameters, one of your command contains {1} parameters
    /// or
    /// A general error occured.
    /// </exception>
    public void ExecuteBatch()
    {
        // The limits must be loaded before grouping, because GroupCommands sizes each batch
        // against Limits.MaxParameters. Grouping finishes before the first batch executes, so a
        // failure while grouping leaves nothing executed.
        this.Limits = ServerLimitsProvider.GetLimits(this.Connection);

        foreach (Tuple<SqlCommand, List<ResultCallbacks>> batchCommand in this.GroupCommands())
        {
            SqlCommand sqlCommand = batchCommand.Item1;

            // Without an explicit timeout, the batch keeps SqlCommand's own default.
            if (this.CommandTimeout.HasValue)
            {
                sqlCommand.CommandTimeout = this.CommandTimeout.Value;
            }

            // Every batch shares the executor's connection and transaction, so Connection must be
            // set before executing.
            sqlCommand.Connection = this.Connection;
            sqlCommand.Transaction = this.Transaction;

            // Wrapping in InterceptableDbCommand sends execution through the dispatchers of
            // Interception. Interception must be assigned before executing, because its members
            // are read here.
            InterceptableDbCommand command = new InterceptableDbCommand(sqlCommand, this.Interception.InterceptionContext, this.Interception.Dispatchers);

            // Item2 holds only the non-null callbacks of this batch's commands. A count of zero
            // means no one reads results, so a non-query is enough.
            if (batchCommand.Item2.Count > 0)
            {
                using (DbDataReader reader = command.ExecuteReader())
                {
                    // The i-th callback gets the reader positioned on the i-th result set.
                    // Example: with two callbacks, the first reads set 0, NextResult moves to set
                    // 1, and the second reads it. No further advance is made after the last
                    // callback.
                    for (int i = 0; i < batchCommand.Item2.Count; i++)
                    {
                        ResultCallbacks future = batchCommand.Item2[i];

                        if (future != null)
                        {
                            // The synchronous path invokes only ReaderCallback. An entry queued
                            // with AddCommandWithAsyncReader still moves the reader forward, but
                            // its callback is not called here.
                            if (future.ReaderCallback != null)
                            {
                                future.ReaderCallback(reader);
                            }
                        }

                        if (i != batchCommand.Item2.Count - 1)
                        {
                            reader.NextResult();
                        }
                    }

                    // Reads off whatever results the callbacks left, before the reader is
                    // disposed.
                    CommandHelper.ConsumeReader(reader);
                }
            }
            else
            {
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Executes as an asynchronous operation.
    /// </summary>
    /// <exception cref="Exception">
    /// CommandText is missing for one of your commands.
    /// or
    /// A command is limited to {0} parameters, one of your command contains {1} parameters
    /// or
    /// A general error occured.
    /// </exception>
    /// <param name="cancellationToken">The token to observe.</param>
    /// <returns>
    /// Task
    /// </returns>
    public async Task ExecuteBatchAsync(CancellationToken cancellationToken)
    {
        // Same flow as ExecuteBatch, except that the reader, the callbacks and the result advances
        // are awaited, and cancellationToken is passed to the database calls.
        this.Limits = ServerLimitsProvider.GetLimits(this.Connection);

        foreach (Tuple<SqlCommand, List<ResultCallbacks>> batchCommand in this.GroupCommands())
        {
            SqlCommand sqlCommand = batchCommand.Item1;

            if (this.CommandTimeout.HasValue)
            {
                sqlCommand.CommandTimeout = this.CommandTimeout.Value;
            }

            sqlCommand.Connection = this.Connection;
            sqlCommand.Transaction = this.Transaction;

            InterceptableDbCommand command = new InterceptableDbCommand(sqlCommand, this.Interception.InterceptionContext, this.Interception.Dispatchers);

            if (batchCommand.Item2.Count > 0)
            {
                using (DbDataReader reader = await command.ExecuteReaderAsync(cancellationToken).WithCurrentCulture())
                {
                    for (int i = 0; i < batchCommand.Item2.Count; i++)
                    {
                        ResultCallbacks future = batchCommand.Item2[i];

                        if (future != null)
                        {
                            // Only AsyncReaderCallback is awaited here. An entry with only a
                            // ReaderCallback is skipped but still advances the reader.
                            if (future.AsyncReaderCallback != null)
                            {
                                await future.AsyncReaderCallback(reader).ConfigureAwait(false);
                            }
                        }

                        // Unlike the synchronous version, the reader is advanced after every
                        // callback, including the last one, before the remaining results are
                        // consumed.
                        await reader.NextResultAsync(cancellationToken).WithCurrentCulture();
                    }

                    await CommandHelper.ConsumeReaderAsync(reader, cancellationToken).WithCurrentCulture();
                }
            }
            else
            {
                await command.ExecuteNonQueryAsync(cancellationToken).WithCurrentCulture();
            }
        }
    }

    #region QueueCommand

    /// <summary>
    /// Queues a command.
    /// </summary>
    /// <param name="command">The command.</param>
    public void AddCommand(SqlCommand command)
    {
        // A null callback means no one reads this command's results. If every command in a batch
        // is like this, the batch runs as a non-query.
        this.Commands.Add(new Tuple<SqlCommand, ResultCallbacks>(command, null));
    }

    /// <summary>
    /// Queues the action.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="action">The action.</param>
    public void AddCommandWithReader(SqlCommand command, Action<DbDataReader> action)
    {
        // Only ReaderCallback is set, so this callback runs only through ExecuteBatch.
        this.Commands.Add(new Tuple<SqlCommand, ResultCallbacks>(command, new ResultCallbacks { ReaderCallback = action }));
    }

    /// <summary>
    /// Queues the action.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="action">The action.</param>
    public void AddCommandWithAsyncReader(SqlCommand command, Func<DbDataReader, Task> action)
    {
        // Only AsyncReaderCallback is set, so this callback runs only through ExecuteBatchAsync.
        this.Commands.Add(new Tuple<SqlCommand, ResultCallbacks>(command, new ResultCallbacks { AsyncReaderCallback = action }));
    }

    #endregion



    /// <summary>
    /// Query commands
    /// </summary>
    /// <returns>
    /// The batched commands, each with the callbacks of the commands it contains.
    /// </returns>
    public List<Tuple<SqlCommand, List<ResultCallbacks>>> GroupCommands()
    {
        // Each pass of the outer loop builds one batch. It takes queued commands in order until
        // one of three things ends the batch: the parameter limit, the 25-command cap, or a
        // statement that must run alone. Limits must be set first. Each result pairs a merged
        // SqlCommand with the callbacks of its commands, in queue order.
        string parameterName;
        string newParameterName;
        // This is the same list as Commands, not a copy, so the removals at the end of each pass
        // drain the executor's queue.
        List<Tuple<SqlCommand, ResultCallbacks>> originalCommands = this.Commands;

        List<Tuple<SqlCommand, List<ResultCallbacks>>> resultCommands = new List<Tuple<SqlCommand, List<ResultCallbacks>>>();
        // Created outside the while loop, so the @p rename counter keeps counting across batches
        // instead of restarting for each one.
        Dictionary<string, int> variableDic = new Dictionary<string, int>();

        while (originalCommands.Count > 0)
        {
            // Both counters restart for each batch, since the @zzz_n and @generated_zzz_keys_n
            // names only need to be unique within one batch.
            int parameterCountIndex = 0;
            int generatedKeysIndex = 0;

            SqlCommand batchCommand = new SqlCommand();
            List<ResultCallbacks> finalActions = new List<ResultCallbacks>();
            StringBuilder commandText = new StringBuilder();
            List<Tuple<SqlCommand, ResultCallbacks>> currentBatchCommands = new List<Tuple<SqlCommand, ResultCallbacks>>();

            foreach (Tuple<SqlCommand, ResultCallbacks> tupleCommand in originalCommands)
            {
                bool useExec = false;
                bool singleCommand = false;

                SqlCommand sqlCommandToClone = tupleCommand.Item1;

                // A command is taken only if all its parameters fit beside those already in the
                // batch. Otherwise control falls through to the BatchingEnabled check below.
                if (batchCommand.Parameters.Count + sqlCommandToClone.Parameters.Count <= this.Limits.MaxParameters)
                {
                    string originalCommandText = sqlCommandToClone.CommandText;
                    // The trimmed copy is used only for the prefix tests; the untrimmed text is
                    // what gets rewritten and appended.
                    string cleanCommandText = sqlCommandToClone.CommandText.Trim();

                    // SQL Server requires these definitions to be the only statement in their
                    // batch, so they cannot simply be appended to other statements.
                    if (cleanCommandText.StartsWith("ALTER FUNCTION", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("ALTER PROCEDURE", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("ALTER TRIGGER", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("ALTER VIEW", StringComparison.OrdinalIgnoreCase)

                        || cleanCommandText.StartsWith("CREATE DEFAULT", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE FUNCTION", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE PROCEDURE", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE RULE", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE SCHEMA", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE TRIGGER", StringComparison.OrdinalIgnoreCase)
                        || cleanCommandText.StartsWith("CREATE VIEW", StringComparison.OrdinalIgnoreCase))
                    {
                        // single command
                        if (this.UseNamedParameters && sqlCommandToClone.Parameters.Count == 0 && batchCommand.Parameters.Count + 1 <= this.Limits.MaxParameters)
                        {
                            // Wrapping the text as EXEC (@zzz_n) runs it as separate dynamic SQL,
                            // so it can join other statements. This needs one free parameter slot,
                            // and the statement must have no parameters of its own, because its
                            // text travels as a parameter value.
                            useExec = true;
                        }
                        else if (commandText.Length > 0)
                        {
                            // The batch already holds statements, so it ends here without taking
                            // this command. That command then starts the next batch.
                            break;
                        }
                        else
                        {
                            // The batch is still empty, so the command is taken and the batch
                            // closes right after it.
                            singleCommand = true;
                        }
                    }
                    else if (originalCommandText != null)
                    {
                        // Both checks are plain, case-sensitive substring tests. "@p" also matches
                        // names such as @p0, so the declare test below narrows it.
                        bool containsGeneratedKeys = originalCommandText.Contains("@generated_keys");
                        bool containsVariableKeys = originalCommandText.Contains("@p");
                        if (containsGeneratedKeys || containsVariableKeys)
                        {
                            string lowerCommandText = originalCommandText.ToLowerInvariant();

                            if (containsGeneratedKeys)
                            {
                                // The lowercase copy makes this test case-insensitive. Only a
                                // command that writes into @generated_keys gets its occurrences
                                // renamed, so several such commands can each use that variable in
                                // one batch. Example: the second such command in a batch uses
                                // @generated_zzz_keys_1.
                                if (lowerCommandText.Contains(" into @generated_keys"))
                                {
                                    if (originalCommandText.Contains("@generated_zzz_keys_"))
                                    {
                                        // The rename target must not already appear in the text,
                                        // or it would collide with a renamed variable.
                                        throw new Exception("Oops! A parameter named 'generated_zzz_keys_' has been found in the SQL Command. Please report information to help us to debug this error at: support@vendor.example");
                                    }

                                    originalCommandText = originalCommandText.Replace("@generated_keys", "@generated_zzz_keys_" + generatedKeysIndex);
                                    generatedKeysIndex++;
                                }
                            }

                            if (containsVariableKeys)
                            {
                                // The first command that declares @p keeps that name and starts
                                // the counter at 0. Later ones have " @p " replaced by " @zzz_p_n
                                // ". Example: the second declaring command uses @zzz_p_0 and the
                                // third uses @zzz_p_1, even in later batches.
                                if (lowerCommandText.Contains("declare @p "))
                                {
                                    // Text that already contains the @zzz_p_ prefix is rejected,
                                    // since it could clash with a renamed variable.
                                    if (originalCommandText.Contains("@zzz_p_"))
                                    {
                                        throw new Exception("Oops! A parameter named 'generated_zzz_keys_' has been found in the SQL Command. Please report information to help us to debug this error at: support@vendor.example");
                                    }
                                    else if (variableDic.ContainsKey("@p"))
                                    {
                                        int variableDicIndex = variableDic["@p"];
                                        originalCommandText = originalCommandText.Replace(" @p ", " @zzz_p_" + variableDicIndex + " ");

                                        variableDic["@p"] = variableDicIndex + 1;
                                    }
                                    else
                                    {
                                        variableDic.Add("@p", 0);
                                    }
                                }
                            }
                        }
                    }

                    // DESCRIPTION:
                    // Each parameter been replaced by an universal parameter.
                    //
                    foreach (SqlParameter sqlParameter in sqlCommandToClone.Parameters)
                    {
                        // Every parameter gets a positional name, so parameters of different
                        // commands never share a name within the batch. Example: two commands with
                        // two parameters each use @zzz_0 to @zzz_3.
                        newParameterName = @"@zzz_" + parameterCountIndex;
                        parameterCountIndex++;

                        batchCommand.Parameters.Add(ParameterFactory.Clone(sqlParameter, newParameterName));

                        parameterName = sqlParameter.ParameterName;

                        // Names stored without the leading @ are still matched in the text,
                        // because the @ is added here.
                        if (parameterName.StartsWith("@") == false)
                        {
                            parameterName = "@" + parameterName;
                        }

                        // Rejected because that name is reserved for the table variable renamed
                        // above.
                        if (parameterName == "@generated_keys" || parameterName == "generated_keys")
                        {
                            throw new Exception("Oops! A parameter named 'generated_keys' has been found in the SQL Command. Please report information to help us to debug this error at: support@vendor.example");
                        }

                        // An occurrence is renamed only when one of these delimiters follows it.
                        // So renaming @p1 leaves @p10 untouched, since "@p1," is not a substring
                        // of "@p10,". Each Replace hits every matching occurrence.
                        originalCommandText = originalCommandText.Replace(parameterName + " ", newParameterName + " ")
                            .Replace(parameterName + ",", newParameterName + ",")
                            .Replace(parameterName + ")", newParameterName + ")")
                            .Replace(parameterName + "\r", newParameterName + "\r")
                            .Replace(parameterName + "\n", newParameterName + "\n")
                            .Replace(parameterName + "\\", newParameterName + "\\")
                            .Replace(parameterName + "-", newParameterName + "-");

                        // A name at the very end of the text has no delimiter after it, so its
                        // last occurrence is replaced separately.
                        if (originalCommandText.EndsWith(parameterName))
                        {
                            originalCommandText = originalCommandText.Substring(0, originalCommandText.LastIndexOf(parameterName)) + newParameterName;
                        }
                    }

                    if (useExec)
                    {
                        // The NVarChar parameter carries the whole statement, so the batch text
                        // holds only the EXEC call. Example: with three parameters already in the
                        // batch, the statement becomes EXEC (@zzz_3).
                        string parameter = @"@zzz_" + parameterCountIndex;

                        batchCommand.Parameters.Add(new SqlParameter(parameter, SqlDbType.NVarChar) { Value = originalCommandText });

                        parameterCountIndex++;

                        commandText.AppendLine(@"EXEC (" + parameter + ")");
                    }
                    else
                    {
                        // AppendLine puts each statement on its own line; the trailing newline is
                        // trimmed when the text is assigned.
                        commandText.AppendLine(originalCommandText);
                    }

                    // DESCRIPTION:
                    // Add the action to the list that will be executed after the execution
                    //
                    if (tupleCommand.Item2 != null)
                    {
                        // Only non-null callbacks are kept, so the callbacks line up with the
                        // commands that have them, not with every statement.
                        finalActions.Add(tupleCommand.Item2);
                    }

                    // Kept so the command can be removed from the queue once the pass ends.
                    currentBatchCommands.Add(tupleCommand);

                    // Equality is enough, because the fit checks above never let the count exceed
                    // MaxParameters.
                    if (batchCommand.Parameters.Count == this.Limits.MaxParameters)
                    {
                        // exit because the maximum number of parameter has been reached.
                        break;
                    }

                    // A fixed cap of 25 commands per batch applies regardless of the parameter
                    // limit.
                    if (currentBatchCommands.Count >= 25)
                    {
                        // exit because the maximum number of batch command has been reached.
                        break;
                    }

                    // An ordinary command lets the loop try the next queued command; a
                    // must-run-alone command ends the batch.
                    if (singleCommand == false)
                    {
                        continue;
                    }

                    break;
                }

                // Reached only when a command's parameters did not fit. With batching enabled, the
                // batch ends here. With it disabled, the command is skipped for now and later
                // commands that fit may still join, so commands can run out of queue order.
                if (this.BatchingEnabled)
                {
                    break;
                }
            }

            // Error cases...
            //
            if (commandText.Length == 0)
            {
                // An empty text means nothing was taken in this pass. Throwing is required, since
                // otherwise nothing would be removed and the while loop would never end. The
                // second branch covers a first queued command that alone has more parameters than
                // MaxParameters.
                if (batchCommand.Parameters.Count > 0)
                {
                    throw new Exception("CommandText is missing for one of your commands.");
                }
                else if (originalCommands[0].Item1.Parameters.Count > this.Limits.MaxParameters)
                {
                    throw new Exception(string.Format("A command is limited to {0} parameters, one of your command contains {1} parameters", this.Limits.MaxParameters, originalCommands[0].Item1.Parameters.Count));
                }
                else
                {
                    throw new Exception("A general error occured. Please report information to help us to debug this error at: support@vendor.example");
                }
            }

            // Trim drops the newline left by the last AppendLine.
            batchCommand.CommandText = commandText.ToString().Trim();

            var currentBatchCommandsToRemove = currentBatchCommands;
            // Removal happens after the foreach, because changing the list during its enumeration
            // would throw.
            currentBatchCommandsToRemove.ForEach(delegate (Tuple<SqlCommand, ResultCallbacks> item)
            {
                originalCommands.Remove(item);
            });

            // Batches are returned in creation order, which is the order the execute methods run
            // them.
            resultCommands.Add(
                new Tuple<SqlCommand, List<ResultCallbacks>>(
                    batchCommand,
                    finalActions
                )
            );
        }

        return resultCommands;
    }

    /// <summary>
    /// Sets the connection and the transaction.
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="transaction">The transaction.</param>
    public void SetConnectionAndTransaction(DbConnection connection, DbTransaction transaction)
    {
        // Both casts yield null for other provider types, which are then unwrapped through their
        // private base fields.
        var sqlConnection = connection as SqlConnection;

        var sqlTransaction = transaction as SqlTransaction;

        if (sqlConnection == null)
        {
            // A wrapper connection is unwrapped by reading its private _baseConnection field. The
            // result stays null if that field holds no SqlConnection.
            FieldInfo connectionField = connection.GetType().GetField("_baseConnection", BindingFlags.NonPublic | BindingFlags.Instance);
            if (connectionField != null)
            {
                sqlConnection = (connectionField.GetValue(connection) as SqlConnection);
            }
            else
            {
                // Rejects a connection that is neither a SqlConnection nor has a _baseConnection
                // field.
                throw new Exception("Oops!");
            }
        }

        // A null transaction leaves Transaction null, so the batches run outside a transaction.
        if (transaction != null)
        {
            if (sqlTransaction == null)
            {
                // Unwrapped the same way as the connection, through a private _baseTransaction
                // field.
                FieldInfo transactionField = transaction.GetType().GetField("_baseTransaction", BindingFlags.NonPublic | BindingFlags.Instance);
                if (transactionField != null)
                {
                    sqlTransaction = (transactionField.GetValue(transaction) as SqlTransaction);
                }
                else
                {
                    throw new Exception("Oops!");
                }
            }
        }

        // Both are replaced together, overwriting any earlier values.
        this.Connection = sqlConnection;
        this.Transaction = sqlTransaction;
    }

    /// <summary>
    /// Converts a DbCommand to SqlCommand, if the command is an InterceptableDbCommand then convert the base command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns></returns>
    /// <exception cref="System.Exception">Oops!</exception>
    public SqlCommand UnwrapSqlCommand(DbCommand command)
    {
        // A direct SqlCommand is returned as it is.
        SqlCommand sqlCommand = command as SqlCommand;

        if (sqlCommand == null)
        {
            var interceptableCommand = command as InterceptableDbCommand;
            if (interceptableCommand != null)
            {
                // Recurses on the wrapped command, so nested InterceptableDbCommand layers are
                // peeled one at a time.
                return this.UnwrapSqlCommand(interceptableCommand.Command);
            }

            // Any other wrapper is unwrapped through a private _baseCommand field. A value that is
            // not a SqlCommand yields null.
            FieldInfo commandField = command.GetType().GetField("_baseCommand", BindingFlags.NonPublic | BindingFlags.Instance);
            if (commandField != null)
            {
                sqlCommand = commandField.GetValue(command) as SqlCommand;
            }
            else
            {
                // Rejects a command that matches none of these forms.
                throw new Exception("Oops!");
            }
        }

        return sqlCommand;
    }

    #endregion

    /// <summary>
    /// The callbacks receiving the result of a queued command.
    /// </summary>
    public class ResultCallbacks
    {
        /// <summary>
        /// The callback invoked with the reader.
        /// </summary>
        public Action<DbDataReader> ReaderCallback;

        /// <summary>
        /// The asynchronous callback invoked with the reader.
        /// </summary>
        public Func<DbDataReader, Task> AsyncReaderCallback;
    }
}
