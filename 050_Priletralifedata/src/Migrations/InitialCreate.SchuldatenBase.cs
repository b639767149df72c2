/*
 * Creates the SchuldatenBase table as the Up step of the InitialCreate Entity Framework Core
 * migration, with its columns, primary key and two foreign keys into tables in the QBASE schema.
 * No schema argument is given for the new table itself, while both referenced tables are named
 * with the QBASE schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID has no identity annotation, so the database generates no value and each insert
            // must supply one. Ausbildungsverhaeltnis defaults to 0 when omitted. Entlassdatum is
            // non-nullable with no default, so every row needs a date. The maxLength values become
            // nvarchar sizes, and SQL Server rejects longer strings. BerufKategorieID, OrtID and
            // FremdfirmaAdresseID get no foreign key here, so the database does not check them.
            migrationBuilder.CreateTable(
                name: "SchuldatenBase",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    NrSchueler = table.Column<int>(type: "int", nullable: true),
                    NrSchuljahr = table.Column<int>(type: "int", nullable: true),
                    KzKlasse = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    InstitutID = table.Column<int>(type: "int", nullable: false),
                    SchulabschlussID = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: true),
                    Entlassdatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Bemerkung = table.Column<string>(type: "nvarchar(160)", maxLength: 160, nullable: true),
                    Dienst = table.Column<int>(type: "int", nullable: true),
                    BerufKategorieID = table.Column<int>(type: "int", nullable: true),
                    OrtID = table.Column<int>(type: "int", nullable: true),
                    FremdfirmaAdresseID = table.Column<int>(type: "int", nullable: true),
                    BetriebsName = table.Column<string>(type: "nvarchar(120)", maxLength: 120, nullable: true),
                    BetriebsNummer = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    BetriebsAbteilung = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    BetriebLandOrtPLZ = table.Column<string>(type: "nvarchar(43)", maxLength: 43, nullable: true),
                    BetriebLand = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    BetriebOrt = table.Column<string>(type: "nvarchar(34)", maxLength: 34, nullable: true),
                    BetriebPLZ = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true),
                    BetriebStrasse = table.Column<string>(type: "nvarchar(31)", maxLength: 31, nullable: true),
                    Ausbildungsverhaeltnis = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    Ausbildungsstart = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Ausbildungsende = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Dateil_Qualifikation_Beschreibung = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true),
                    Qualifikationsniveau = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true)
                },
                constraints: table =>
                {
                    // The key is ID alone, so two rows with the same ID are rejected.
                    table.PrimaryKey("PK_SchuldatenBase", x => x.ID);
                    // InstitutID is non-nullable, so every row must point at an existing
                    // QBASE.Kontakte row. With no onDelete given, the action is NoAction, so
                    // deleting a referenced Kontakte row fails while this table still uses it.
                    table.ForeignKey(
                        name: "FK_SchuldatenBase_Kontakte_InstitutID",
                        column: x => x.InstitutID,
                        principalTable: "Kontakte",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // The same rules apply to SchulabschlussID and QBASE.Schulabschluesse. That
                    // table, like Kontakte, must already exist when this step runs, or the
                    // constraint cannot be created.
                    table.ForeignKey(
                        name: "FK_SchuldatenBase_Schulabschluesse_SchulabschlussID",
                        column: x => x.SchulabschlussID,
                        principalTable: "Schulabschluesse",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
