/*
 * Attaches constraints to the UnterrichteInhalte table builder inside the InitialCreate migration
 * without defining any columns itself. The generic column type lets callers pass the table's
 * column set and pick each column with a lambda, so the column names stay tied to that set.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Applies the key and the three links for the UnterrichteInhalte table; each expression
        /// picks the matching column from the table's column set. All three target tables live in
        /// the ZALLELIO schema.
        /// </summary>
        private static void ConfigureUnterrichteInhalteConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> kompetenzId,
            Expression<Func<TColumns, object>> lehrplanabschnittId,
            Expression<Func<TColumns, object>> unterrichtId)
        {
            // The key is built from whatever the id selector returns, so a selector naming several
            // columns would produce a composite key.
            table.PrimaryKey("PK_UnterrichteInhalte", id);
            // No onDelete is given, so EF Core's default NoAction applies: deleting a referenced
            // Kompetenzen row fails while content rows still point to it.
            table.ForeignKey(
                name: "FK_UnterrichteInhalte_Kompetenzen_KompetenzID",
                column: kompetenzId,
                principalSchema: "ZALLELIO",
                principalTable: "Kompetenzen",
                principalColumn: "ID");
            // Also uses NoAction, so LehrpläneInhalte rows that are still referenced cannot be
            // deleted.
            table.ForeignKey(
                name: "FK_UnterrichteInhalte_LehrpläneInhalte_LehrplanabschnittID",
                column: lehrplanabschnittId,
                principalSchema: "ZALLELIO",
                principalTable: "LehrpläneInhalte",
                principalColumn: "ID");
            // Cascade means deleting an Unterrichte row also removes its UnterrichteInhalte rows,
            // unlike the two links above, which block the delete.
            table.ForeignKey(
                name: "FK_UnterrichteInhalte_Unterrichte_UnterrichtID",
                column: unterrichtId,
                principalSchema: "ZALLELIO",
                principalTable: "Unterrichte",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
