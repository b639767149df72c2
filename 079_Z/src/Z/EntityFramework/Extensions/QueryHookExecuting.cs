using System;
using System.Data.Common;
using System.Data.Entity;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides ability to hook in a LINQ query.
    /// </summary>
    /// <seealso cref="IQueryHook" />
    public class QueryHookExecuting : IQueryHook
    {
        /// <summary>
        /// The context held here is not what Execute passes on; Execute uses the context supplied
        /// by the interceptor.
        /// </summary>
        private DbContext _dbContext;

        /// <summary>
        /// Gets or sets the database context.
        /// </summary>
        /// <value>
        /// The database context.
        /// </value>
        public DbContext DbContext
        {
            get => _dbContext;
            set => _dbContext = value;
        }

        /// <summary>
        /// The action to executed.
        /// </summary>
        public Action<DbCommand, DbContext> Action;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryHookExecuting"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public QueryHookExecuting(Action<DbCommand, DbContext> action)
        {
            this.Action = action;
        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The database command.</param>
        /// <param name="dbContext">The database context.</param>
        public void Execute(DbCommand command, DbContext dbContext)
        {
            // A null Action makes this hook do nothing instead of throwing.
            if (Action != null)
                Action.Invoke(command, dbContext);
        }
    }
}
