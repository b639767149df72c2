/*
 * Runs one step of the initial migration that creates the AufträgeKompetenzen link table, where
 * each row ties one order in QBASE.Auftraege to one skill in ZALLELIO.Kompetenzen. No schema is
 * given for the new table, so it goes into the default schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
              // All three keys are nvarchar(450), which keeps each within SQL Server's 900-byte
              // index key limit and matches the referenced ID columns.
              migrationBuilder.CreateTable(
                name: "AufträgeKompetenzen",
                columns: table => new
                {
                    ID  = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    AuftragID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    KompetenzID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                },
                constraints: table =>
                {
                    // The primary key is the row's own ID, so the same order and skill pair can be
                    // stored more than once.
                    table.PrimaryKey("PK_AufträgeKompetenzen", x => x.ID);
                    // Deleting an order removes all of its skill links.
                    table.ForeignKey(
                        name: "FK_AufträgeKompetenzen_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalSchema: "QBASE",
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a skill in ZALLELIO.Kompetenzen likewise removes every link to it,
                    // across all orders.
                    table.ForeignKey(
                        name: "FK_AufträgeKompetenzen_Kompetenzen_KompetenzID",
                        column: x => x.KompetenzID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Kompetenzen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
