/*
 * Creates the MedDatImpfungen table, whose rows depend on three principals: an EntryBase row with
 * the same ID, a MedDat row matched by participant ID, and a MandantenMitarbeiter row. No schema
 * is passed for the new table, so it goes into the default schema, unlike its principals in
 * ZALLELIO and QBASE.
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
            // Apart from the key columns, only NaechsteImpfung and MitarbeiterID are required;
            // ImpfDatum, ImpfNr and Hersteller accept null.
            migrationBuilder.CreateTable(
                name: "MedDatImpfungen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    MedDatTeilnehmerID = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    ImpfDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    NaechsteImpfung = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ImpfNr = table.Column<int>(type: "int", nullable: true),
                    Hersteller = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MedDatImpfungen", x => x.ID);
                    // ID is both the primary key and the EntryBase foreign key, so each row must
                    // reuse an existing EntryBase ID and is deleted along with that EntryBase row.
                    table.ForeignKey(
                        name: "FK_MedDatImpfungen_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so this key takes no action, and a
                    // MandantenMitarbeiter row that is still referenced here cannot be deleted.
                    table.ForeignKey(
                        name: "FK_MedDatImpfungen_MandantenMitarbeiter_MitarbeiterID",
                        column: x => x.MitarbeiterID,
                        principalTable: "MandantenMitarbeiter",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // Deleting a MedDat participant also deletes all of that participant's rows in
                    // this table.
                    table.ForeignKey(
                        name: "FK_MedDatImpfungen_MedDat_MedDatTeilnehmerID",
                        column: x => x.MedDatTeilnehmerID,
                        principalTable: "MedDat",
                        principalColumn: "TeilnehmerID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
