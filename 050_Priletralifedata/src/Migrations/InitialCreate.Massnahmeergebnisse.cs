/*
 * Adds the Massnahmeergebnisse table to the InitialCreate migration's Up step. The table has a
 * string primary key and nullable foreign keys into lookup and contact tables in the EMAW and
 * QBASE schemas. Only the link to Teilnahmeverlauf cascades deletes. The tables it references must
 * exist before this step runs.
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
            // No schema is passed, so the table goes into the database's default schema, while its
            // principal tables sit in EMAW and QBASE. Every date column except BeendigungAm is
            // non-nullable, so each insert must supply those dates; BeendigungAm may stay null.
            migrationBuilder.CreateTable(
                name: "Massnahmeergebnisse",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    VermittlungBetriebID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    Teilnahmestatus = table.Column<bool>(type: "bit", nullable: false),
                    TeilnahmeverlaufID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    TeilnahmeverlaufAbschnittID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    IstVerlaufNote = table.Column<int>(type: "int", nullable: false),
                    Standortbestimmung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeginnUnbedingt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ZusTaetigkeitenBeginn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ZusTaetigkeitenEnde = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FoerderungAnlageAnfang = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FoerderungAnlageEnde = table.Column<DateTime>(type: "datetime2", nullable: false),
                    VerbleibsgrundID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BeendigungsgrundID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BeendigungAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EintragAm = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EintragVon = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is nvarchar(450) rather than max because an indexed key column needs a
                    // bounded size; 450 two-byte characters come to 900 bytes.
                    table.PrimaryKey("PK_Massnahmeergebnisse", x => x.ID);
                    // With no onDelete given, the builder's default NoAction applies. Deleting a
                    // Beendigungsgrund that a result still references then fails in the database
                    // instead of clearing the link.
                    table.ForeignKey(
                        name: "FK_Massnahmeergebnisse_Beendigungsgruende_BeendigungsgrundID",
                        column: x => x.BeendigungsgrundID,
                        principalSchema: "EMAW",
                        principalTable: "Beendigungsgruende",
                        principalColumn: "ID");
                    // The column is nullable, so a result can exist without a linked contact.
                    // Deletes of a linked contact are blocked, as with the other non-cascading
                    // keys.
                    table.ForeignKey(
                        name: "FK_Massnahmeergebnisse_Kontakte_VermittlungBetriebID",
                        column: x => x.VermittlungBetriebID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // This is the only cascading key: deleting a Teilnahmeverlauf row also deletes
                    // every result that points to it.
                    table.ForeignKey(
                        name: "FK_Massnahmeergebnisse_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Like the other optional links, this column may be null, and a referenced
                    // step row cannot be deleted while results still point to it.
                    table.ForeignKey(
                        name: "FK_Massnahmeergebnisse_TeilnahmeverlaufsStufen_TeilnahmeverlaufAbschnittID",
                        column: x => x.TeilnahmeverlaufAbschnittID,
                        principalSchema: "QBASE",
                        principalTable: "TeilnahmeverlaufsStufen",
                        principalColumn: "ID");
                    // Verbleibsgruende is an EMAW table like Beendigungsgruende, and deletes of a
                    // referenced row are blocked in the same way.
                    table.ForeignKey(
                        name: "FK_Massnahmeergebnisse_Verbleibsgruende_VerbleibsgrundID",
                        column: x => x.VerbleibsgrundID,
                        principalSchema: "EMAW",
                        principalTable: "Verbleibsgruende",
                        principalColumn: "ID");
                });
        }
    }
}
