/*
 * Creates, in the migration's Up step, a link table whose rows each pair one Rechnungen row with
 * one BankverbindungenUmsätze row by GUID, with both links enforced as foreign keys into the QCASH
 * schema.
 */
#nullable disable
#pragma warning disable CA1861 // Avoid constant arrays as arguments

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
            // Both link columns are non-nullable, so every row must point at an existing
            // Rechnungen row and an existing BankverbindungenUmsätze row.
            migrationBuilder.CreateTable(
                name: "RechnungenZahlungen",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    RechnungID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    KontoumsatzID = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // No database default is declared for ID, so each key value comes from the
                    // inserting side.
                    table.PrimaryKey("PK_RechnungenZahlungen", x => x.ID);
                    // Deleting a BankverbindungenUmsätze row deletes its link rows here, while the
                    // linked Rechnungen row stays.
                    table.ForeignKey(
                        name: "FK_RechnungenZahlungen_BankverbindungenUmsätze_KontoumsatzID",
                        column: x => x.KontoumsatzID,
                        principalTable: "BankverbindungenUmsätze",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Rechnungen row likewise removes its link rows, so a link row
                    // disappears when either side is removed.
                    table.ForeignKey(
                        name: "FK_RechnungenZahlungen_Rechnungen_RechnungID",
                        column: x => x.RechnungID,
                        principalTable: "Rechnungen",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
