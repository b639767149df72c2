/*
 * Creates the PriletraRechnungenTn table as one step of the InitialCreate migration's Up method.
 * The table gets an identity key, optional customer, date and position columns, and required
 * status and count columns. Two foreign keys tie each row to tables in the SELTANIA and QCASH
 * schemas, and both cascade deletes from there.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is given, so the table lands in the default schema, unlike the
            // two principal tables it references.
            migrationBuilder.CreateTable(
                name: "PriletraRechnungenTn",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RechnungspositionID = table.Column<int>(type: "int", nullable: true),
                    DatenbankID = table.Column<int>(type: "int", nullable: false),
                    KundenName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    KundenAdresse = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    KundenID = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    KundenStadt = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    StartDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EndDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LaufID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FreischaltDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TestTageVerbleibend = table.Column<int>(type: "int", nullable: false),
                    StatusID = table.Column<int>(type: "int", nullable: false),
                    StornoAngefordert = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false)
                },
                constraints: table =>
                {
                    // The ID column is a SQL Server identity seeded at 1 with step 1, so the
                    // database assigns the key values.
                    table.PrimaryKey("PK_PriletraRechnungenTn", x => x.ID);
                    // DatenbankID is not nullable, so every row must point at an existing
                    // PriletraVerträgeDatenbanken row, and deleting that row deletes its rows
                    // here.
                    table.ForeignKey(
                        name: "FK_PriletraRechnungenTn_PriletraVerträgeDatenbanken_DatenbankID",
                        column: x => x.DatenbankID,
                        principalSchema: "SELTANIA",
                        principalTable: "PriletraVerträgeDatenbanken",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // RechnungspositionID is nullable, so rows with null are not linked to any
                    // Rechnungspositionen row, while linked rows are deleted along with their
                    // position.
                    table.ForeignKey(
                        name: "FK_PriletraRechnungenTn_Rechnungspositionen_RechnungspositionID",
                        column: x => x.RechnungspositionID,
                        principalSchema: "QCASH",
                        principalTable: "Rechnungspositionen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
