/*
 * Adds the primary key and two foreign keys to the Zustaendigkeiten table being created, building
 * each column selector from a property name so it works with any column type.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    private static void ZustaendigkeitenConstraints<TColumns>(CreateTableBuilder<TColumns> table)
    {
        table.PrimaryKey("PK_Zustaendigkeiten", Column<TColumns>("ID"));
        table.ForeignKey("FK_Zustaendigkeiten_Kontaktefilter_KontaktkategorieID",
            Column<TColumns>("KontaktkategorieID"), "Kontaktefilter", "ID", "FILTER"
        );
        // Deleting a Mandanten row in schema QBASE cascades to its Zustaendigkeiten rows, while
        // key updates are not propagated.
        table.ForeignKey("FK_Zustaendigkeiten_Mandanten_MandantID",
            Column<TColumns>("MandantID"), "Mandanten", "ID", "QBASE", ReferentialAction.NoAction, ReferentialAction.Cascade
        );
    }

    /// <summary>
    /// Builds x =&gt; (object)x.name, and Expression.Property throws if TColumns lacks that
    /// property.
    /// </summary>
    private static Expression<Func<TColumns, object>> Column<TColumns>(string name)
    {
        var x = Expression.Parameter(typeof(TColumns), "x");
        return Expression.Lambda<Func<TColumns, object>>(
            Expression.Convert(Expression.Property(x, name), typeof(object)), x);
    }
}
