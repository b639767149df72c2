using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations.History;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides ability to intercept query commands before they are sent to database engine.
    /// </summary>
    /// <seealso cref="System.Data.Entity.Infrastructure.Interception.IDbCommandInterceptor" />
    public class QueryHookCommandInterceptor : IDbCommandInterceptor
    {
        /// <summary>
        /// <para>
        /// Called by EF before ExecuteNonQuery is called on DbCommand for InsertAll.
        /// </para><para>
        /// If the result is set in these methods then execution of the command will be suppressed, with the
        /// result value seen by EF being provided in the interception context.
        /// If a result value is not set, then execution of the command will continue as normal.
        /// </para>
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            // Only the first context in the interception context is passed on; a null context
            // makes the hook return at once.
            HookExecuting(command, interceptionContext.DbContexts.FirstOrDefault());
        }
        
        /// <summary>
        /// Called by EF after ExecuteNonQuery is called on a DbCommand.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }
        
        /// <summary>
        /// <para>
        /// Called by EF before ExecuteReader is called on DbCommand for queries for SaveAll.
        /// </para><para>
        /// If the result is set in these methods then execution of the command will be suppressed, with the
        /// result value seen by EF being provided in the interception context.
        /// If a result value is not set, then execution of the command will continue as normal.
        /// </para>
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            // Reader commands carry the same hook ids as other queries, so they go through the
            // same check before execution.
            HookExecuting(command, interceptionContext.DbContexts.FirstOrDefault());
        }

        /// <summary>
        /// Called by EF after ExecuteReader is called on a DbCommand.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {

        }

        /// <summary>
        /// <para>
        /// Called by EF before ExecuteScalar is called on DbCommand for Insert AutoIncrement.
        /// </para><para>
        /// If the result is set in these methods then execution of the command will be suppressed, with the
        /// result value seen by EF being provided in the interception context.
        /// If a result value is not set, then execution of the command will continue as normal.
        /// </para>
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            // Scalar commands are checked the same way; this method never sets a result, so
            // execution continues as normal after the hooks.
            HookExecuting(command, interceptionContext.DbContexts.FirstOrDefault());
        }

        /// <summary>
        /// Called by EF after ExecuteScalar is called on a DbCommand.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="interceptionContext">Contextual information associated with the call.</param>
        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }

        /// <summary>
        /// Hooks the command just before execution to execute pending hooks.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="dbContext">The database context.</param>
        public void HookExecuting(DbCommand command, DbContext dbContext)
        {
            // Skipped: commands with no context, commands issued by the migrations history
            // context, and commands with no parameters, since the hook id can only arrive as a
            // parameter value.
            if (dbContext == null || dbContext is HistoryContext || command.Parameters.Count == 0)
                return;

            // Ids are gathered first and the hooks run afterwards, so a hook that changes the
            // command's parameters cannot disturb the loop over them.
            var ids = new System.Collections.Generic.List<string>();
            foreach (DbParameter parameter in command.Parameters)
                if (parameter.Value is string)
                {
                    var id = parameter.Value.ToString();
                    // Only string parameters starting with the hook prefix count as hook ids;
                    // every other parameter is ignored.
                    if (id.StartsWith(QueryHookManager.HookIdPrefix))
                        ids.Add(id);
                }

            foreach (var id in ids)
            {
                // Each hook registered for an id runs in list order. An id with no registry entry
                // throws, because a prefixed value with no registered hooks means its registry
                // entry is gone.
                if (QueryHookManager.HookRegistry.TryGetValue(id, out var list1))
                    list1.ForEach(x => x.Execute(command, dbContext));
                else
                    throw new System.Exception("Oops! Something has gone wrong. The hook id has been found but the key has already been disposed.");
            }
        }
    }
}
