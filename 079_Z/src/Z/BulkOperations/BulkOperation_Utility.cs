/*
 * Writes log entries for bulk copies, commands, connection opens, retries and failures, and counts
 * rows affected per table for a BulkOperation. Each log method builds one text block and sends it
 * to up to three sinks: the SqlBuilder dump when UseLogDumpValue is set, then LogValue, then
 * LogCallback. The Executing methods, LogOpeningConnection and LogMessage create SqlBuilder on
 * demand, and the later completion, retry and failure entries append to that same builder.
 * StopwatchForSqlExecutingTimeValue is started only by the two Executing methods and stopped by
 * the others, so it adds up time spent in SQL execution. NeedsTriggerResolution decides from the
 * target table's triggers and the action type whether triggers must be accounted for.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using Z.EntityFramework.Extensions;

namespace Z.BulkOperations {
    public partial class BulkOperation : IDisposable {
        #region Log

        /// <summary>
        /// Starts the entry for a bulk copy; bulkCopy is untyped and read through dynamic, so any
        /// object exposing DestinationTableName and BulkCopyTimeout works, and a missing member
        /// fails only at runtime.
        /// </summary>
        internal void Log_AddLogExecutingBulkCopy(object bulkCopy) {
            string log = null;
            if (UseLogDumpValue && SqlBuilder == null) SqlBuilder = new StringBuilder();

            // Stopwatch.Start resumes rather than resets, so across several Executing/Executed
            // pairs the stopwatch holds the summed execution time.
            if (UseStopwatchForSqlExecutingTime) {
                if (StopwatchForSqlExecutingTimeValue == null) StopwatchForSqlExecutingTimeValue = new Stopwatch();
                // Two Executing entries without a completion entry between them would double-count
                // time, so a stopwatch that is still running throws here.
                if (StopwatchForSqlExecutingTimeValue.IsRunning) throw new Exception("Oops! The StopwatchForSqlExecutingTime is already running.");
                StopwatchForSqlExecutingTimeValue.Start();
            }

            var logParameters = new StringBuilder();
            // The caller's hook runs before the built-in lines, so whatever it appends to
            // logParameters appears at the top of the entry.
            if (AddLogExecutingValue != null) {
                AddLogExecutingValue(bulkCopy, logParameters);
            }

            logParameters.AppendLine($"SqlBulkCopy: {((dynamic) bulkCopy).DestinationTableName}");
            logParameters.AppendLine($"-- BulkCopyTimeout:{((dynamic) bulkCopy).BulkCopyTimeout}");
            // DateTime.Now is local time; the matching completion entry writes its own timestamp,
            // so the two lines bracket the call.
            logParameters.AppendLine("Executing at " + DateTime.Now);
            log = logParameters.ToString();

            // The same string goes to every enabled sink; LogValue and LogCallback are
            // independent, and both are called when both are set.
            if (UseLogDumpValue) SqlBuilder.Append(log);
            if (LogValue != null) LogValue(log);
            if (LogCallback != null) LogCallback(log);
        }

        internal void Log_AddLogExecutedBulkCopy(object bulkCopy) {
            // Assumes LogExecutingBulkCopy ran first with the same UseStopwatchForSqlExecutingTime
            // setting, because StopwatchForSqlExecutingTimeValue is only created there and would be null otherwise.
            if (UseStopwatchForSqlExecutingTime) StopwatchForSqlExecutingTimeValue.Stop();

            // The two empty lines after the timestamp separate this block from the next entry in
            // the SqlBuilder dump.
            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("Completed at " + DateTime.Now);
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            // SqlBuilder is only created by the Executing methods and LogOpeningConnection, so the
            // completion entries rely on one of them having run while UseLogDumpValue was on.
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Same sequence as the bulk copy entry, but it logs the SQL text and each parameter so
        /// that the dump can be read back as a script.
        /// </summary>
        internal void LogExecutingCommand(DbCommand command) {
            string log = null;
            if (UseLogDumpValue && SqlBuilder == null) SqlBuilder = new StringBuilder();

            if (UseStopwatchForSqlExecutingTime) {
                if (StopwatchForSqlExecutingTimeValue == null) StopwatchForSqlExecutingTimeValue = new Stopwatch();
                if (StopwatchForSqlExecutingTimeValue.IsRunning) throw new Exception("Oops! The StopwatchForSqlExecutingTime is already running.");
                StopwatchForSqlExecutingTimeValue.Start();
            }

            var logParameters = new StringBuilder();
            if (AddLogExecutingValue != null) {
                AddLogExecutingValue(command, logParameters);
            }

            logParameters.AppendLine($"-- Executing Command:");
            logParameters.AppendLine(command.CommandText);
            // Each parameter gives one line, for example "-- @p0: 5 (Type = Int32, Size = 0)"; a
            // null Value leaves nothing after the colon.
            foreach (DbParameter parameter in command.Parameters) logParameters.AppendLine($"-- {parameter.ParameterName}: {parameter.Value} (Type = {parameter.DbType}, Size = {parameter.Size})");
            logParameters.AppendLine($"-- CommandTimeout:{command.CommandTimeout}");
            logParameters.AppendLine("-- Executing at " + DateTime.Now);
            log = logParameters.ToString();

            if (UseLogDumpValue) SqlBuilder.Append(log);
            if (LogValue != null) LogValue(log);
            if (LogCallback != null) LogCallback(log);
        }

        /// <summary>
        /// Closes the entry opened by LogExecutingCommand; result is concatenated as given, so a
        /// null result yields "-- Result: " with nothing after it.
        /// </summary>
        internal void LogExecutedCommand(DbCommand command, string result) {
            // Same pairing rule as for bulk copy: StopwatchForSqlExecutingTimeValue is created by LogExecutingCommand,
            // so calling this without it first throws on null.
            if (UseStopwatchForSqlExecutingTime) StopwatchForSqlExecutingTimeValue.Stop();

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("-- Completed at " + DateTime.Now);
            wrapperText.AppendLine("-- Result: " + result);
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Logs one failed attempt and the wait before the next one; the stopwatch is stopped so
        /// the wait is not counted as execution time.
        /// </summary>
        internal void LogRetry(DbException dbException, TimeSpan waitTime) {
            // The null-conditional call makes the stop a no-op when no Executing entry has created
            // the stopwatch yet.
            if (UseStopwatchForSqlExecutingTime) StopwatchForSqlExecutingTimeValue?.Stop();

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("-- Failed with error: " + dbException.Message);
            wrapperText.AppendLine("-- Retry in: " + waitTime.TotalMilliseconds + "ms");
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            // Unlike the Executing methods, this does not create SqlBuilder, so with UseLogDumpValue
            // set it depends on an earlier entry having created it.
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Terminal entry for a database error; unlike LogRetry it stops without announcing another
        /// attempt.
        /// </summary>
        internal void LogFailedCommand(DbException dbException) {
            if (UseStopwatchForSqlExecutingTime) StopwatchForSqlExecutingTimeValue?.Stop();

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("-- Failed with error: " + dbException.Message);
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            // Like LogRetry, this does not create SqlBuilder, so with UseLogDumpValue set it
            // relies on an earlier entry having created it.
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Handles any exception type rather than only DbException, and checks the stopwatch for
        /// null before stopping it.
        /// </summary>
        internal void LogException(Exception exception) {
            string log = null;
            if (UseStopwatchForSqlExecutingTime)
                if (StopwatchForSqlExecutingTimeValue != null)
                    StopwatchForSqlExecutingTimeValue.Stop();

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("-- Failed with error: " + exception.Message);
            // Only the first level of InnerException is written; deeper nested exceptions do not
            // appear in the log.
            if (exception.InnerException != null) wrapperText.AppendLine("-- Inner Exception: " + exception.InnerException.Message);
            wrapperText.AppendLine();
            wrapperText.AppendLine();
            log = wrapperText.ToString();

            if (UseLogDumpValue) SqlBuilder.Append(log);
            if (LogValue != null) LogValue(log);
            if (LogCallback != null) LogCallback(log);
        }

        internal void LogOpeningConnection(DbConnection connection) {
            string log = null;
            // The stopwatch is only stopped here and not started again, so time spent opening the
            // connection is left out of the measured SQL time.
            if (UseStopwatchForSqlExecutingTime)
                if (StopwatchForSqlExecutingTimeValue != null)
                    StopwatchForSqlExecutingTimeValue.Stop();
            if (UseLogDumpValue && SqlBuilder == null) SqlBuilder = new StringBuilder();

            var logParameters = new StringBuilder();
            if (AddLogExecutingValue != null) {
                AddLogExecutingValue(connection, logParameters);
            }

            // The connection string is parsed into a separate builder, so removing keys changes
            // only the logged text and not the connection.
            var connectionStringBuilder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            // DbConnectionStringBuilder matches keys case-insensitively, so "password=" or "PWD="
            // is removed as well.
            connectionStringBuilder.Remove("Password");
            connectionStringBuilder.Remove("Pwd");
            logParameters.AppendLine("Opening connection: " + connectionStringBuilder.ConnectionString);
            logParameters.AppendLine("Executing at " + DateTime.Now);
            log = logParameters.ToString();

            if (UseLogDumpValue) SqlBuilder.Append(log);
            if (LogValue != null) LogValue(log);
            if (LogCallback != null) LogCallback(log);
        }

        /// <summary>
        /// Pairs with LogOpeningConnection, which is the method that creates SqlBuilder for this
        /// pair when the dump is on.
        /// </summary>
        internal void LogConnectionOpened(DbConnection connection) {
            if (UseStopwatchForSqlExecutingTime)
                if (StopwatchForSqlExecutingTimeValue != null)
                    StopwatchForSqlExecutingTimeValue.Stop();

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("Completed at " + DateTime.Now);
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Free-form note framed by "---" lines; it creates SqlBuilder itself, so it can be the
        /// first entry of a dump.
        /// </summary>
        internal void LogMessage(string message) {
            if (UseLogDumpValue && SqlBuilder == null) {
                SqlBuilder = new StringBuilder();
            }

            var wrapperText = new StringBuilder();
            wrapperText.AppendLine("---");
            wrapperText.AppendLine(message);
            wrapperText.AppendLine("---");
            wrapperText.AppendLine();
            wrapperText.AppendLine();

            var wrapper = wrapperText.ToString();
            if (UseLogDumpValue) SqlBuilder.Append(wrapper);
            if (LogValue != null) LogValue(wrapper);
            if (LogCallback != null) LogCallback(wrapper);
        }

        /// <summary>
        /// Each count goes both to the entry for the current table and to the overall totals on
        /// ResultInfo. For example, Inserted calls with 3 and then 2 for one table give that table
        /// RowsAffectedInserted 5 and raise the overall count by 5.
        /// </summary>
        internal void AddRowsAffected(OperationKind rowsAffectedType, int rowsAffectedSqlCopy = 1) {
            ResultInfo resultInfo = null;

            // Entries are keyed by Context.EffectiveName and created on the first count, with Type
            // taken from EntityClrType.
            if (!ResultInfo.ResultByTableName.TryGetValue(Context.EffectiveName, out resultInfo)) {
                resultInfo = new ResultInfo {
                    Type = EntityClrType
                };
                ResultInfo.ResultByTableName.Add(Context.EffectiveName, resultInfo);
            }


            // A kind matched by no case adds nothing, although the table's entry has already been
            // created above.
            switch (rowsAffectedType) {
                case OperationKind.Total: {
                    resultInfo.RowsAffected += rowsAffectedSqlCopy;
                    ResultInfo.RowsAffected += rowsAffectedSqlCopy;
                    break;
                }
                case OperationKind.Inserted: {
                    resultInfo.RowsAffectedInserted += rowsAffectedSqlCopy;
                    ResultInfo.RowsAffectedInserted += rowsAffectedSqlCopy;
                    break;
                }
                case OperationKind.Updated: {
                    resultInfo.RowsAffectedUpdated += rowsAffectedSqlCopy;
                    ResultInfo.RowsAffectedUpdated += rowsAffectedSqlCopy;
                    break;
                }
                case OperationKind.Deleted: {
                    resultInfo.RowsAffectedDeleted += rowsAffectedSqlCopy;
                    ResultInfo.RowsAffectedDeleted += rowsAffectedSqlCopy;
                    break;
                }
                case OperationKind.SoftDeleted: {
                    resultInfo.RowsAffectedSoftDeleted += rowsAffectedSqlCopy;
                    ResultInfo.RowsAffectedSoftDeleted += rowsAffectedSqlCopy;
                    break;
                }
            }
        }

        #endregion

        /// <summary>
        /// The triggers checked depend on the action: Merge and Synchronize can both insert and
        /// update, so either trigger applies, Synchronize also deletes, so the delete trigger
        /// applies to it too, while Delete checks only the delete trigger.
        /// </summary>
        internal bool NeedsTriggerResolution() {
            // ForceTriggerResolution stands in for every trigger flag, yet an action type named in
            // none of the three conditions still returns false.
            if ((Context.TargetTable.HasInsertTrigger || ForceTriggerResolution) && (ActionType == BulkOperationActionType.Insert || ActionType == BulkOperationActionType.Merge || ActionType == BulkOperationActionType.Synchronize))
                return true;

            if ((Context.TargetTable.HasUpdateTrigger || ForceTriggerResolution) && (ActionType == BulkOperationActionType.Update || ActionType == BulkOperationActionType.Merge || ActionType == BulkOperationActionType.Synchronize))
                return true;

            if ((Context.TargetTable.HasDeleteTrigger || ForceTriggerResolution) && (ActionType == BulkOperationActionType.Delete || ActionType == BulkOperationActionType.Synchronize))
                return true;

            // Example: an Update on a table that has only an insert trigger fails the first check
            // on the action, the second on the trigger and the third on the action, so false is
            // returned.
            return false;
        }
    }
}
