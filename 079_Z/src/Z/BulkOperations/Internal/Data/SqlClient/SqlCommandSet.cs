/*
 * Batches queued DbCommands into as few combined commands as possible, each holding at most
 * MaxParameters parameters, and runs them on a shared connection and transaction. Add queues a
 * command with an optional callback. Execute calls Combine, which concatenates command texts and
 * copies parameters into fresh commands. Each batch then either fills a DataSet and hands its
 * tables to the callbacks, or runs as a non-query. Connection must be set before Execute because
 * Combine creates commands from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;


namespace Z.BulkOperations.Internal.Data.SqlClient
{
    public class SqlCommandSet
    {
        /// <summary>
        /// Pending commands; Combine removes each one it batches, so after Execute this list is
        /// empty.
        /// </summary>
        public List<Tuple<DbCommand, Action<DataTable>>> Commands = new List<Tuple<DbCommand, Action<DataTable>>>();
        public DbConnection Connection;
        /// <summary>
        /// In seconds, applied to every combined command in Execute.
        /// </summary>
        public int CommandTimeout = 120;
        public BulkOperation LogBulkOperation;
        public BulkOperation CheckSqlServerBulkOperations;
        public DbTransaction Transaction;
        public bool PreserveOrder = true;
        public const int MaxParameters = 2098;

        public void Execute(bool isForceOutputFromUnmodifiedRow = false)
        {
            foreach (var commandTuple in Combine())
            {
                var command = commandTuple.Item1;
                command.CommandTimeout = CommandTimeout;
                command.Connection = Connection;
                command.Transaction = Transaction;

                if (LogBulkOperation != null) LogBulkOperation.LogExecutingCommand(command);
                
                // A combined batch can repeat this declaration once per original command, which
                // T-SQL rejects, so every copy is removed and a single one is put at the top.
                if (isForceOutputFromUnmodifiedRow && command.CommandText.IndexOf("DECLARE @isForceOutputFromUnmodifiedRow INT;") != -1)
                {
                    var commandText = command.CommandText.Replace("DECLARE @isForceOutputFromUnmodifiedRow INT;", "");
                    command.CommandText = "DECLARE @isForceOutputFromUnmodifiedRow INT;" + Environment.NewLine + commandText;
                }

                if (commandTuple.Item2.Count > 0)
                {
                    var ds = new DataSet();

                    using (var da = AdapterFactory.CreateSqlAdapterForCommand(CheckSqlServerBulkOperations, command)) da.Fill(ds);

                    // Tables without a ZZZ_Index column are dropped so the remaining ones line up
                    // with the callbacks: the i-th remaining table goes to the i-th callback of
                    // the batch, in queue order.
                    var zzz = new List<DataTable>();

                    foreach (DataTable table in ds.Tables)
                    {
                        if (!table.Columns.Contains("ZZZ_Index"))
                        {
                            zzz.Add(table);
                        }
                    }

                    zzz.ForEach(i => ds.Tables.Remove(i));


                    // execute each callback action
                    for (int i = 0; i < commandTuple.Item2.Count; i++)
                    {
                        commandTuple.Item2[i](ds.Tables[i]);
                    }

                    if (LogBulkOperation != null) LogBulkOperation.LogExecutedCommand(command, ds.Tables.Count + " DataTable(s)");

                }
                else
                {
                    // Batches without callbacks need no result sets; the affected-row count is
                    // used only for logging.
                    int nbRows = command.ExecuteNonQuery();

                    if (LogBulkOperation != null) LogBulkOperation.LogExecutedCommand(command, nbRows + " Row Affected(s)");
                }
            }

        }

        public void Add(DbCommand command)
        {
            Commands.Add(new Tuple<DbCommand, Action<DataTable>>(command, null));
        }

        public void Add(DbCommand command, Action<DataTable> callbackAction)
        {
            Commands.Add(new Tuple<DbCommand, Action<DataTable>>(command, callbackAction));
        }

        /// <summary>
        /// Groups pending commands greedily in queue order. Example with parameter counts 1000,
        /// 1000, 200, 50: adding the third would make 2200 &gt; 2098. With PreserveOrder the first
        /// batch is {1000, 1000} and the next is {200, 50}. Without it the third is skipped, the
        /// batch becomes {1000, 1000, 50}, and {200} is left for the next pass.
        /// </summary>
        public List<Tuple<DbCommand, List<Action<DataTable>>>> Combine()
        {
            var result = new List<Tuple<DbCommand, List<Action<DataTable>>>>();

            // This aliases the field rather than copying it, so the removals below consume
            // Commands.
            var commands = Commands;

            const int maxParameters = MaxParameters;

            while (commands.Count > 0)
            {
                DbCommand command = Connection.CreateCommand();

                var actions = new List<Action<DataTable>>();
                var removedCommands = new List<Tuple<DbCommand, Action<DataTable>>>();
                var sb = new StringBuilder();

                foreach (Tuple<DbCommand, Action<DataTable>> commandTuple in commands)
                {

                    DbCommand commandToAdd = commandTuple.Item1;

                    // A command is never split across batches. PreserveOrder stops at the first
                    // command that does not fit; otherwise later, smaller commands may fill the
                    // gap.
                    if (command.Parameters.Count + commandToAdd.Parameters.Count > maxParameters)
                    {
                        if (PreserveOrder) break;

                        continue;
                    }

                    sb.AppendLine(commandToAdd.CommandText);

                    foreach (DbParameter parameter in commandToAdd.Parameters)
                    {
                        // Parameters are cloned into the combined command, so the original
                        // commands keep their own.
                        command.Parameters.Add(parameter.Clone(command));
                    }

                    if (commandTuple.Item2 != null)
                    {
                        actions.Add(commandTuple.Item2);
                    }

                    removedCommands.Add(commandTuple);

                    // An exactly full batch cannot take any command that has parameters, so
                    // scanning stops early.
                    if (command.Parameters.Count == maxParameters)
                    {
                        break;
                    }
                }

                // Nothing was taken on this pass, which happens when no pending command fits even
                // an empty batch; throwing here keeps the while loop from repeating forever.
                if (sb.Length == 0)
                {
                    if (command.Parameters.Count > 0)
                    {
                        throw new Exception("CommandText is missing for one of your commands.");
                    }

                    if (commands[0].Item1.Parameters.Count > maxParameters)
                    {
                        throw new Exception(string.Format("A command is limited to {0} parameters, one of your command contains {1} parameters", MaxParameters, commands[0].Item1.Parameters.Count));
                    }

                    throw new Exception("A general error occured. Please report information to help us to debug this error at: sales@vendor.example");
                }

                command.CommandText = sb.ToString();

                // Removal waits until after the foreach because a List cannot be modified while it
                // is being enumerated.
                removedCommands.ForEach(i=> commands.Remove(i));

                result.Add(new Tuple<DbCommand, List<Action<DataTable>>>(command, actions));
            }

            return result;

        }
    }
}
