using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations;

public partial class InitialCreate : Migration
{
    /// <summary>
    /// Keys for the PriletraTnStatistik table: ID is the primary key, and deleting a row in
    /// PriletraVerträgeDatenbanken cascades to every statistics row whose DatenbankID points at it.
    /// </summary>
    private static void PriletraTnStatistikConstraints<TColumns>(CreateTableBuilder<TColumns> table)
    {
        table.PrimaryKey("PK_PriletraTnStatistik", ColumnSelector<TColumns>("ID"));
        // Updates to the referenced ID are not propagated.
        table.ForeignKey("FK_PriletraTnStatistik_PriletraVerträgeDatenbanken_DatenbankID", ColumnSelector<TColumns>("DatenbankID"), "PriletraVerträgeDatenbanken", "ID", "SELTANIA", Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction, Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
    }

    /// <summary>
    /// Builds x =&gt; (object)x.columnName at run time, so a misspelled name throws here rather
    /// than failing to compile.
    /// </summary>
    private static Expression<Func<TColumns, object>> ColumnSelector<TColumns>(string columnName)
    {
        var x = Expression.Parameter(typeof(TColumns), "x");
        return Expression.Lambda<Func<TColumns, object>>(Expression.Convert(Expression.Property(x, columnName), typeof(object)), x);
    }
}
