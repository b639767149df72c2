/*
 * Adds the PersonenBase primary key and two foreign keys to a table builder. Each column is named
 * by string and turned into the selector lambda the builder expects, because the column type is
 * only known as a generic parameter.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        private static void ConfigurePersonenBaseConstraints<TColumns>(CreateTableBuilder<TColumns> table)
        {
            table.PrimaryKey("PK_PersonenBase", ColumnOf<TColumns>("ID"));
            // Cascade means deleting a FirmenAbteilungen row also deletes the PersonenBase rows
            // that reference it.
            table.ForeignKey(name: "FK_PersonenBase_FirmenAbteilungen_VorgesetzteAbteilungID", column: ColumnOf<TColumns>("VorgesetzteAbteilungID"), principalTable: "FirmenAbteilungen", principalColumn: "ID", principalSchema: "QBASE", onDelete: ReferentialAction.Cascade);
            // With no onDelete given, the builder's default referential action applies.
            table.ForeignKey(
                name: "FK_PersonenBase_Positionen_PositionID",
                column: ColumnOf<TColumns>("PositionID"),
                principalTable: "Positionen",
                principalColumn: "ID",
                principalSchema: "QBASE");
        }

        private static Expression<Func<TColumns, object>> ColumnOf<TColumns>(string propertyName)
        {
            // This builds x => (object)x.PropertyName at runtime. Expression.Property throws if
            // TColumns has no such property. Convert boxes value-type columns to object.
            var x = Expression.Parameter(typeof(TColumns), "x");
            return Expression.Lambda<Func<TColumns, object>>(
                Expression.Convert(Expression.Property(x, propertyName), typeof(object)),
                x);
        }
    }
}
