/*
 * Creates two tables as part of InitialCreate. BerufsdatenWerdegang holds career-history rows
 * linked to a participant's Berufsdaten, and optionally to a company contact and its contact
 * person. MedDatDiagnosen holds diagnosis rows linked to a participant's MedDat, and it shares its
 * key with EntryBase. The principal tables sit in the ZALLELIO and QBASE schemas, so they must
 * exist before Up runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model.Teilnehmer;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is a plain bigint with no identity, so the caller supplies its value. Every other
            // column is nullable, so a row can exist without any parent link.
            migrationBuilder.CreateTable(
                name: "BerufsdatenWerdegang",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Hinweise = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    BerufsdatenTeilnehmerID = table.Column<int>(type: "int", nullable: true),
                    AnsprechpartnerBetriebID = table.Column<int>(type: "int", nullable: true),
                    BetriebID = table.Column<int>(type: "int", nullable: true),
                    Beruf = table.Column<string>(type: "nvarchar(max)", maxLength: 2147483647, nullable: true),
                    Vergleich = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BerufsdatenWerdegang", x => x.ID);
                    // Cascade: deleting a Berufsdaten row deletes its whole career history.
                    table.ForeignKey(
                        name: "FK_BerufsdatenWerdegang_Berufsdaten_BerufsdatenTeilnehmerID",
                        column: x => x.BerufsdatenTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Berufsdaten",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                    // This key and the next have no onDelete action. A contact person or company
                    // still referenced by a career row cannot be deleted until that row is changed
                    // or removed.
                    table.ForeignKey(
                        name: "FK_BerufsdatenWerdegang_KontakteAnsprechpartner_AnsprechpartnerBetriebID",
                        column: x => x.AnsprechpartnerBetriebID,
                        principalSchema: "QBASE",
                        principalTable: "KontakteAnsprechpartner",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_BerufsdatenWerdegang_Kontakte_BetriebID",
                        column: x => x.BetriebID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                });

            // This table is also keyed by a supplied bigint ID with no identity. Unlike
            // BerufsdatenWerdegang, it requires Hinweise, MedDatTeilnehmerID and Diagnose.
            migrationBuilder.CreateTable(
                name: "MedDatDiagnosen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Hinweise = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    MedDatTeilnehmerID = table.Column<int>(type: "int", nullable: false),
                    Beschreibung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Diagnose = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MedDatDiagnosen", x => x.ID);
                    // ID is both the primary key and a foreign key to EntryBase.ID, which gives a
                    // one-to-one link. A diagnosis can only be inserted after its EntryBase row
                    // exists, and it is deleted along with that row.
                    table.ForeignKey(
                        name: "FK_MedDatDiagnosen_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This is a second cascade path: removing a participant's MedDat row also
                    // removes all of its diagnoses.
                    table.ForeignKey(
                        name: "FK_MedDatDiagnosen_MedDat_MedDatTeilnehmerID",
                        column: x => x.MedDatTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "MedDat",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
