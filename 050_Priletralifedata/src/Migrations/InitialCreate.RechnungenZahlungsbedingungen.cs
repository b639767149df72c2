/*
 * Creates and removes one SQL Server table as an Entity Framework Core migration step. Up builds
 * the RechnungenZahlungsbedingungen table with an auto-numbered integer key and a mix of text,
 * date, flag and count columns. Down drops that same table, so reverting undoes what Up created.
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
            // Six columns are non-nullable and have no default: Bezeichnung, ApplicationUserID,
            // both bit flags, DeletionDateUTC and FiBuTestExport_KeysVerwendung_Menge. An insert
            // that omits any of them fails. Text limits are enforced by the database: nvarchar(4)
            // columns hold at most 4 characters, so a 5-character value is rejected. The identity
            // "1, 1" means seed 1 and step 1, so the first row gets ID 1 and the next gets 2.
            migrationBuilder.CreateTable(
                name: "RechnungenZahlungsbedingungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Bezeichnung = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    Created = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Modified = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ApplicationUserID = table.Column<int>(type: "int", nullable: false),
                    Freitext = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LöschungAlsFalschMarkiert = table.Column<bool>(type: "bit", nullable: false),
                    LöschungAlsFalschMarkiert_Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LöschungAlsFalschMarkiert_VerantwortlicherID = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DeletionDateUTC = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FiBuTestExport_KeysVerwendung_Menge = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    FiBuTestExport_KeysVerwendung_LöschungImBearbeitung_Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FiBuTestExport_KeysVerwendung_LöschungImBearbeitung_VerantwortlicherID = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LöschungImBearbeitung = table.Column<bool>(type: "bit", nullable: false),
                    LöschungImBearbeitung_Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LöschungImBearbeitung_VerantwortlicherID = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    FiBuTestExport_KeysVerwendung_LöschungImBearbeitung_Kommentar = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    AnforderungMengengerüst = table.Column<int>(type: "int", nullable: true),
                    FiBuFakturenWareneingang_SonderzeichenKontoKorrektHergestellt = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is on the identity column, so the database assigns a unique ID to
                    // each row and no two rows can share one.
                    table.PrimaryKey("PK_RechnungenZahlungsbedingungen", x => x.ID);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all of its rows as well, so rolling this migration back
            // loses that data. The name must match the one used in Up.
            migrationBuilder.DropTable(
                name: "RechnungenZahlungsbedingungen");
        }
    }
}
