/*
 * Renames the Basics column to Ausbilderskriterien in both the Levels and Abilities tables.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))] [Migration("20250107172809_RenameToAusbilderskriterien")]
    public partial class RenameToAusbilderskriterien : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RenameColumn keeps the stored data and type and changes only the name. Code that
            // reads Basics from either table must switch to the new name.
            migrationBuilder.RenameColumn(
                name: "Basics",
                table: "Levels",
                newName: "Ausbilderskriterien");

            migrationBuilder.RenameColumn(
                name: "Basics",
                table: "Abilities",
                newName: "Ausbilderskriterien");
        }
    }
}
