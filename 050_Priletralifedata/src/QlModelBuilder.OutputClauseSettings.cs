/*
 * Turns off the SQL Server OUTPUT clause in the save commands EF Core generates for three mapped
 * entity tables.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer;
using System.Collections.Concurrent;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    /// <summary>
    /// Settings only take effect if this runs on the builder before the model is finalized.
    /// </summary>
    public static void Create( ModelBuilder mb)
    {
        // https://learn.microsoft.com/en-us/ef/core/what-is-new/ef-core-10.0/whatsnew

        mb.Entity<EntityClasses.ProfilingVorlagenFormulareIndikatoren>()
            .ToTable(tb => tb.UseSqlOutputClause(false));

        // Each entity is configured on its own, so any entity not listed here keeps EF Core's
        // default of using OUTPUT when saving.
        mb.Entity<EntityClasses.AspNetUserRoles>()
            .ToTable(tb => tb.UseSqlOutputClause(false));


        mb.Entity<EntityClasses.AspNetUserLogins>()
            .ToTable(tb => tb.UseSqlOutputClause(false));
    }

}
