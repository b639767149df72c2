/*
 * Creates the Sozialanalyseprofile table in the Up step of an Entity Framework Core migration,
 * keyed by a Guid ID and tied to one row of QBASE.Mandanten through MandantID. Only ID and
 * MandantID are required. Every other column is nullable, so a row can be inserted with just those
 * two values.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so the table goes into the default schema, while the
            // referenced Mandanten table is named in QBASE explicitly. The column types are SQL
            // Server types: bool maps to bit, DateOnly to date, and double to float.
            migrationBuilder.CreateTable(
                name: "Sozialanalyseprofile",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    MandantID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Req_Modul_Vorsorge = table.Column<bool>(type: "bit", nullable: true),
                    Req_Modul_Betreuungsplanung = table.Column<bool>(type: "bit", nullable: true),
                    Req_Waage_ID = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_StartDatum = table.Column<DateOnly>(type: "date", nullable: true),
                    Req_Waage_AbsagePotentialaufnahme = table.Column<bool>(type: "bit", nullable: true),
                    Req_Waage_Datum = table.Column<DateOnly>(type: "date", nullable: true),
                    Req_Waage_Personal_S = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_Personal_M = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_Personal_L = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_Personal_XL = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_Fallmenge = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_FallmengeSub = table.Column<int>(type: "int", nullable: true),
                    Req_Waage_Zeit = table.Column<int>(type: "int", nullable: true),
                    Req_Potentialabdeckung = table.Column<double>(type: "float", nullable: true),
                    Req_Aufnahmepotential = table.Column<int>(type: "int", nullable: true),
                    Req_PrognoseMonate = table.Column<double>(type: "float", nullable: true),
                    Req_ErfassungsdatumBedarfe = table.Column<DateOnly>(type: "date", nullable: true),
                    Req_ErfassungsdatumPersonal = table.Column<DateOnly>(type: "date", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers ID alone, and no default value is declared for it, so the
                    // database does not generate IDs and each insert must supply one.
                    table.PrimaryKey("PK_Sozialanalyseprofile", x => x.ID);
                    // With NoAction on delete, deleting a Mandant that still has profiles is
                    // rejected by the database rather than cascading, so its profiles must be
                    // removed first. Because MandantID is not nullable, every profile must point
                    // at an existing Mandant.
                    table.ForeignKey(
                        name: "FK_Sozialanalyseprofile_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
