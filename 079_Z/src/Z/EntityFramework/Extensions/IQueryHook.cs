using System.Data.Common;
using System.Data.Entity;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// An interface used to execute a query used for <see cref="DbContext.SetCommandHook"/>.
    /// </summary>
    public interface IQueryHook
    {
        /// <summary>Execute.</summary>
        /// <param name="command"> The command.</param>
        /// <param name="dbContext">The db context.</param>
        void Execute( DbCommand command, DbContext dbContext );
    }
}
