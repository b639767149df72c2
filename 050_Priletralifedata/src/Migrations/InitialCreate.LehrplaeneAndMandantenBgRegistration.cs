/*
 * Creates two tables in the default schema during the Up step of an Entity Framework Core
 * migration, each keyed by an identity ID and tied to QBASE.Mandanten by foreign keys. That
 * principal table must already exist when this runs. Lehrpläne links to one tenant row and blocks
 * its deletion, while MandantenBgRegistration links to tenant rows twice, once with cascade delete
 * and once without.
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
            // The identity annotation "1, 1" means seed 1 and step 1, so the first row gets ID 1
            // and the next gets 2. Only VersendenAm and LehrplanDokument accept null.
            // VersendeDetails holds at most 2500 characters, and longer values are rejected by the
            // database.
            migrationBuilder.CreateTable(
                name: "Lehrpläne",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    Inaktiv = table.Column<int>(type: "int", nullable: false),
                    Startdatum = table.Column<int>(type: "int", nullable: false),
                    Enddatum = table.Column<int>(type: "int", nullable: false),
                    Versenden = table.Column<bool>(type: "bit", nullable: false),
                    VersendenAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VersendenAnAdresse = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    VersendeDetails = table.Column<string>(type: "nvarchar(2500)", nullable: false),
                    LehrplanDokument = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Lehrpläne", x => x.ID);
                    // No onDelete is passed, so the migration builder's default of NoAction
                    // applies. Deleting a Mandanten row fails while any Lehrpläne row still names
                    // it.
                    table.ForeignKey(
                        name: "FK_Lehrpläne_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID");
                });

            // Both MandantID and MitgliedsdatenID are required and each must match an existing
            // Mandanten ID, so inserts fail for IDs that are missing there.
            migrationBuilder.CreateTable(
                name: "MandantenBgRegistration",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    MitgliedsdatenID = table.Column<int>(type: "int", nullable: false),
                    AufnahmeAntragAM = table.Column<bool>(type: "bit", nullable: false),
                    AufnahmeAntragAn = table.Column<double>(type: "float", nullable: false),
                    Kommentar = table.Column<string>(type: "nvarchar(max)", maxLength: 60000, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MandantenBgRegistration", x => x.ID);
                    // With cascade, deleting a tenant also deletes registration rows whose
                    // MandantID names it.
                    table.ForeignKey(
                        name: "FK_MandantenBgRegistration_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This second key uses NoAction, since SQL Server rejects two cascading paths
                    // from the same principal table. Rows naming a tenant here must be removed first.
                    table.ForeignKey(
                        name: "FK_MandantenBgRegistration_Mandanten_MitgliedsdatenID",
                        column: x => x.MitgliedsdatenID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
