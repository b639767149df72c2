/*
 * Adds two child tables to the InitialCreate migration, each holding account rows for one export
 * batch. Both link through StapelID to the ID of BuchungExportStapel in schema QCASH, so that
 * batch table must already exist when Up runs. Rows are deleted together with their batch.
 */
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
            // IDs start at 1 and step by 1. Only ID, StapelID and KontoTyp are required. ErfDatum
            // is stored as text of up to 30 characters, so the database does no date checking on
            // it.
            migrationBuilder.CreateTable(
                name: "BuchungExportPersonenkonten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    StapelID = table.Column<int>(type: "int", nullable: false),
                    KontoTyp = table.Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false),
                    KontenNr = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    Steuerschlüssel = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    SteuerLart = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true),
                    FibuSerNr = table.Column<string>(type: "nvarchar(36)", maxLength: 36, nullable: true),
                    BuchSachkontenlücke = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    ErfDatum = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BuchungExportPersonenkonten", x => x.ID);
                    // Cascade delete means deleting one BuchungExportStapel row also removes all
                    // of its Personenkonten rows. An insert whose StapelID has no matching batch
                    // ID is rejected.
                    table.ForeignKey(
                        name: "FK_BuchungExportPersonenkonten_BuchungExportStapel_StapelID",
                        column: x => x.StapelID,
                        principalSchema: "QCASH",
                        principalTable: "BuchungExportStapel",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike Personenkonten, every column here is NOT NULL, so an insert with a null Soll
            // or Steuerschlüssel fails. Soll has the same nine-character limit as KontoTyp.
            migrationBuilder.CreateTable(
                name: "BuchungExportSachkonten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    StapelID = table.Column<int>(type: "int", nullable: false),
                    Soll = table.Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false),
                    Steuerschlüssel = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BuchungExportSachkonten", x => x.ID);
                    // Same cascade rule as for Personenkonten: removing a batch also deletes its
                    // Sachkonten rows.
                    table.ForeignKey(
                        name: "FK_BuchungExportSachkonten_BuchungExportStapel_StapelID",
                        column: x => x.StapelID,
                        principalSchema: "QCASH",
                        principalTable: "BuchungExportStapel",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
