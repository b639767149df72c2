/*
 * Rolls this migration back by dropping two tables and a column in the QBASE schema; Entity
 * Framework Core runs Down when the database is reverted past this migration.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class Item3282 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table discards its rows, and reapplying the migration recreates it empty.
            migrationBuilder.DropTable(
                name: "AiContentLog",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AiUsageLedger",
                schema: "QBASE");

            // The column's stored values are lost with it.
            migrationBuilder.DropColumn(
                name: "MengeProEinheit",
                table: "Produkte",
                schema: "QBASE");
        }
    }
}
