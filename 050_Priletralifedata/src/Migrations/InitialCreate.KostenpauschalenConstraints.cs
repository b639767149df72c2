/*
 * Adds the primary key and two foreign keys of the Kostenpauschalen table to a migration table
 * builder. Each constrained column is picked by its property name, with the selector built at
 * runtime as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        private static void BuildKostenpauschalenConstraints<TColumns>(CreateTableBuilder<TColumns> table)
        {
            table.PrimaryKey("PK_Kostenpauschalen", Column<TColumns>("ID"));
            // With NoAction on update and delete, the database rejects deleting or re-keying a
            // Mandanten row that Kostenpauschalen rows still reference.
            table.ForeignKey(
                name: "FK_Kostenpauschalen_Mandanten_MandantID",
                column: Column<TColumns>("MandantID"),
                principalTable: "Mandanten",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.NoAction);
            // This key points across schemas into QRENT, at RessourceID rather than ID.
            table.ForeignKey(
                name: "FK_Kostenpauschalen_Mietobjekte_MietobjektRessourceID",
                column: Column<TColumns>("MietobjektRessourceID"),
                principalTable: "Mietobjekte",
                principalColumn: "RessourceID",
                principalSchema: "QRENT",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.NoAction);
        }

        private static Expression<Func<TColumns, object>> Column<TColumns>(string name)
        {
            var x = Expression.Parameter(typeof(TColumns), "x");
            // Builds x => (object)x.MietobjektRessourceID, for example. Convert boxes value-type
            // columns to fit Func<TColumns, object>, and Expression.Property throws if TColumns
            // has no property of that name.
            return Expression.Lambda<Func<TColumns, object>>(
                Expression.Convert(Expression.Property(x, name), typeof(object)),
                x);
        }
    }
}
