/*
 * Entity Framework Core migration bound to QlDataContext: Up adds a non-nullable int column in the
 * SELTANIA schema, and Down removes it again so rolling back restores the prior table shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations;

/// <summary>
/// Fügt die Spalte PlatformArchitektur zur PriletraInstallations-Tabelle hinzu.
/// Bestehende Zeilen erhalten den Default 2.
/// </summary>
[DbContext(typeof(QlDataContext))]
[Migration("20260619123926_AddUpdateArchitektur")]
public partial class AddUpdateArchitektur : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is non-nullable, the default is what lets it be added to a table that
        // already holds rows.
        migrationBuilder.AddColumn<int>(
            name: "PlatformArchitektur",
            table: "PriletraInstallations",
            type: "int",
            nullable: false,
            schema: "SELTANIA",
            defaultValue: 2);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping discards every stored value; reapplying Up refills all rows with the default,
        // not their earlier values.
        migrationBuilder.DropColumn(
            name: "PlatformArchitektur",
            table: "PriletraInstallations",
            schema: "SELTANIA");
    }
}
