/*
 * Creates the Rechnungskonfig table when Entity Framework Core applies this migration's Up step,
 * tying each row to a row in QBASE.Mandanten. Each row holds copy counts, a direct-print flag, a
 * VAT marker and pattern, and four reminder levels, each pairing a date (LP) with a string of at
 * most four characters (Lf).
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    ///<inheritdoc/>
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given here, so the table goes into the default schema, while the
            // foreign key names QBASE explicitly. The identity "1, 1" makes SQL Server number IDs
            // from 1 in steps of 1. Only the level-2 reminder date and string are required; levels
            // 1, 3 and 4 may stay null.
            migrationBuilder.CreateTable(
                name: "Rechnungskonfig",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    AnzahlKopien = table.Column<int>(type: "int", nullable: false),
                    AnzahlKopienMahnung = table.Column<int>(type: "int", nullable: false),
                    EmailAllrightReserved = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DirectPrint = table.Column<bool>(type: "bit", nullable: false),
                    Mahnung1LP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Mahnung1Lf = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Mahnung2LP = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Mahnung2Lf = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    Mahnung3LP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Mahnung3Lf = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Mahnung3Versuche = table.Column<bool>(type: "bit", nullable: false),
                    Mahnung4LP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Mahnung4Lf = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MwstBefreitMarker = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MwstMuster = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the sole key column; MandantID is not unique, so several rows may
                    // point at one Mandant.
                    table.PrimaryKey("PK_Rechnungskonfig", x => x.ID);
                    // QBASE.Mandanten with an ID column must already exist, or this constraint
                    // fails. Cascade means deleting a Mandant also deletes its Rechnungskonfig
                    // rows.
                    table.ForeignKey(
                        name: "FK_Rechnungskonfig_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
