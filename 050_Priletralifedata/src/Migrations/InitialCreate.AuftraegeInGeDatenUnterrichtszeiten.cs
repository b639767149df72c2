/*
 * Adds a table to the initial migration's Up step whose rows record times, kilometres, an entry
 * flag and an optional passenger count, each tied to one row of QBASE.AuftraegeInGeDaten. Rows are
 * keyed by an auto-numbered ID, and deleting the parent row removes its rows here.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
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
            // ID is an identity column seeded at 1 and stepping by 1, so SQL Server assigns it on
            // insert; the four datetime2 columns and AnzahlFahrgaeste accept null, while every
            // other column is required.
            migrationBuilder.CreateTable(
                name: "AuftraegeInGeDatenUnterrichtszeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    IstEingegeben = table.Column<int>(type: "int", nullable: false),
                    LeistungKilometer = table.Column<int>(type: "int", nullable: false),
                    UnterrichtAnkunft = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UnterrichtAbfahrt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TransportRueckAnkunft = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TransportRueckAbfahrt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AnzahlFahrgaeste = table.Column<int>(type: "int", nullable: true),
                    InGeDatenAuftragID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AuftraegeInGeDatenUnterrichtszeiten", x => x.ID);
                    // The principal table must already exist in schema QBASE when this runs, and
                    // cascade delete removes these rows together with their parent row.
                    table.ForeignKey(
                        name: "FK_AuftraegeInGeDatenUnterrichtszeiten_AuftraegeInGeDaten_InGeDatenAuftragID",
                        column: x => x.InGeDatenAuftragID,
                        principalTable: "AuftraegeInGeDaten",
                        principalColumn: "AuftragID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
