using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
/// <summary>
/// Initialisiert die Datenbank-Migration für die QlDataContext.
/// </summary>
/// <remarks>
/// Diese Migration erstellt die Tabelle "FilterfelderGruppen" mit den entsprechenden Spalten und Schlüsseln.
/// Die Tabelle enthält zwei ID-Spalten und eine optionale Text-Referenz.
/// Sie definiert außerdem einen zusammengesetzten Primärschlüssel aus den Spalten "FilterfeldID" und "GruppeID".
/// </remarks>
/// <seealso cref="Microsoft.EntityFrameworkCore.Migrations.Migration"/>
public partial class InitialCreate : Migration
{
    /// <summary>
    /// Aktualisiert die Datenbank, indem eine neue Tabelle "FilterfelderGruppen" erstellt wird.
    /// </summary>
    /// <remarks>
    /// Diese Methode überschreibt die "Up"-Methode aus der Basisklasse "Migration". Sie erstellt eine neue Tabelle "FilterfelderGruppen"
    /// mit den Spalten "FilterfeldID", "GruppeID" (jeweils "int", Pflichtfeld) und "FiltergruppenRef" ("nvarchar(max)", optional).
    /// "FilterfeldID" und "GruppeID" bilden den Primärschlüssel der Tabelle.
    /// Beim Löschen eines Filterfelds oder einer Gruppe werden die zugehörigen Einträge mitgelöscht.
    /// </remarks>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The principal tables FILTER.Filterfelder and FILTER.FilterCategoriesBase must already
        // exist when this runs, or creating the foreign keys fails. No schema is passed here, so
        // this table goes into the model's default schema, not FILTER.
        migrationBuilder.CreateTable(
            name: "FilterfelderGruppen",
            columns: table => new
            {
                FilterfeldID = table.Column<int>(type: "int", nullable: false),
                GruppeID = table.Column<int>(type: "int", nullable: false),
                FiltergruppenRef = table.Column<string>(type: "nvarchar(max)", nullable: true)
            },
                constraints: table =>
                {
                    // The composite key rejects a second row for the same field and group pair,
                    // while one field may still belong to many groups. FilterfeldID leads the key,
                    // so lookups by GruppeID alone cannot seek on it.
                    table.PrimaryKey("PK_FilterfelderGruppen", x => new { x.FilterfeldID, x.GruppeID });
                    // Deleting a group row removes all of its link rows in the database, without
                    // the application loading them.
                    table.ForeignKey(
                    name: "FK_FilterfelderGruppen_FilterCategoriesBase_GruppeID",
                    column: x => x.GruppeID,
                    principalTable: "FilterCategoriesBase",
                    principalColumn: "ID",
                    principalSchema: "FILTER",
                    onDelete: ReferentialAction.Cascade

                        );
                    // Deleting a filter field likewise removes its links to every group.
                    table.ForeignKey(
                        name: "FK_FilterfelderGruppen_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade
                        );
                });
        }
    }
    
}
