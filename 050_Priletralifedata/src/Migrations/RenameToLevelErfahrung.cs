/*
 * Renames the Levels column Erfahrung to LevelErfahrung.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))] [Migration("20250108183824_RenameToLevelErfahrung")]
    public partial class RenameToLevelErfahrung : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Values stay in place, but queries or raw SQL that still name Erfahrung on Levels
            // stop working once this runs.
            migrationBuilder.RenameColumn(
                name: "Erfahrung",
                table: "Levels",
                newName: "LevelErfahrung");
        }
    }
}
