/*
 * Creates the Fahrkostenlisten table for QlDataContext when this migration is applied. Up builds
 * the columns, sets ID as the primary key and adds two required foreign keys, so that each row
 * points to one Auftraege row and one Mandanten row in the QBASE schema. Because the two keys use
 * different delete rules, removing an Auftraege row and removing a Mandanten row affect these rows
 * differently.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(global::Priletra.life.data.QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // No schema is given for the new table, while both referenced tables are named with
            // QBASE. Every column is NOT NULL except Bemerkung. Each decimal(20,6) column holds 20
            // digits, 6 of them after the point, so the largest value is 99999999999999.999999.
            // Each bool column maps to a SQL Server bit.
            migrationBuilder.CreateTable(
                name: "Fahrkostenlisten",
                columns: table => new {
                    ID = table.Column<int>(type: "int", nullable: false),
                    AuftragID = table.Column<int>(type: "int", nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    Kilometer = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    AdrhekostenMitNutzungKFZ = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag1 = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag2 = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag3 = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NaechtigungskostenInland = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NaechtigungskostenAusland = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NNaechtigungen = table.Column<int>(type: "int", nullable: false),
                    NaechtigungspauschaleMD = table.Column<bool>(type: "bit", nullable: false),
                    SumSonstigeKosten = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    SummeAuslagen = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    Pauschalen1Kalendertag = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    Pauschalen2Kalendertage = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    Pauschalen3Kalendertage = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NaechtigungspauschaleInland = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NaechtigungspauschaleAusland = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    NutzungprivaterPKW = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    Sonstigekosten = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag1Faktor = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag2Faktor = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    MTagesbetrag3Faktor = table.Column<decimal>(type: "decimal(20,6)", nullable: false),
                    AusgabenProKilometerBerechnet = table.Column<bool>(type: "bit", nullable: false),
                    MTagesbetrag1Berechnet = table.Column<bool>(type: "bit", nullable: false),
                    MTagesbetrag2Berechnet = table.Column<bool>(type: "bit", nullable: false),
                    MTagesbetrag3Berechnet = table.Column<bool>(type: "bit", nullable: false),
                    NachtpauschaleInlandBerechnet = table.Column<bool>(type: "bit", nullable: false),
                    NachtpauschaleAuslandBerechnet = table.Column<bool>(type: "bit", nullable: false),
                    Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    isFA = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table => {
                    // The ID column carries no identity or value-generation annotation. SQL Server
                    // therefore does not produce key values for this table, and each insert must
                    // supply a unique ID.
                    table.PrimaryKey("PK_Fahrkostenlisten", x => x.ID);
                    // No onDelete is passed, so MigrationBuilder uses ReferentialAction.NoAction.
                    // Deleting an Auftraege row fails while any row here still references it
                    // through AuftragID.
                    table.ForeignKey(
                        name: "FK_Fahrkostenlisten_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalSchema: "QBASE",
                        principalTable: "Auftraege",
                        principalColumn: "ID");
                    // With Cascade, deleting a Mandanten row also deletes every Fahrkostenlisten
                    // row whose MandantID matches it. No error is raised, unlike the Auftraege key
                    // above.
                    table.ForeignKey(
                        name: "FK_Fahrkostenlisten_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
