/*
 * Creates the BerufsdatenAusbildungen table, with no schema given, so it lands in the default
 * schema while every table it references sits in ZALLELIO or QBASE. Each row ties one
 * participant's job data to a training company, a contact person there, a Schulabschluesse entry
 * and a Teilnahmeverlauf record, plus the contract start date. All six data columns are required,
 * so no row can exist without all five references resolving.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    partial class InitialCreate
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" means seed 1 and step 1, so the first inserted row
            // gets ID 1 and the next gets 2. The column comments are stored with the SQL Server
            // columns. The "Date" type keeps no time of day.
            migrationBuilder.CreateTable(
                name: "BerufsdatenAusbildungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BerufsdatenTeilnehmerID = table.Column<int>(type: "int", nullable: false, comment: "AZUBI! Teilnehmer fachliche Ausbildungsdaten"),
                    AusbildungsbetriebID = table.Column<int>(type: "int", nullable: false, comment: "Ausbildungsbetrieb"),
                    AnsprechpartnerBetriebID = table.Column<int>(type: "int", nullable: false, comment: "Ansprechpartner Ausbildungsbetrieb"),
                    VertragsanfangDatum = table.Column<DateTime>(type: "Date", nullable: false, comment: "Ausbildungsvertrag Beginn Datum (der Ausbildung)"),
                    AkademischerAbschlussID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID alone identifies a row, so one participant can hold several
                    // apprenticeship rows.
                    table.PrimaryKey("PK_BerufsdatenAusbildungen", x => x.ID);
                    // Cascade: deleting a participant's job data row in ZALLELIO.Berufsdaten also
                    // deletes their apprenticeship rows here; the key is TeilnehmerID there, not
                    // ID.
                    table.ForeignKey(
                        name: "FK_BerufsdatenAusbildungen_Berufsdaten_BerufsdatenTeilnehmerID",
                        column: x => x.BerufsdatenTeilnehmerID,
                        principalTable: "Berufsdaten",
                        principalColumn: "TeilnehmerID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Without an onDelete argument the action is NoAction, so SQL Server refuses
                    // to delete a contact person while any row here still points to it.
                    table.ForeignKey(
                        name: "FK_BerufsdatenAusbildungen_KontakteAnsprechpartner_AnsprechpartnerBetriebID",
                        column: x => x.AnsprechpartnerBetriebID,
                        principalTable: "KontakteAnsprechpartner",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // Also NoAction: a Kontakte row in use as a training company cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_BerufsdatenAusbildungen_Kontakte_AusbildungsbetriebID",
                        column: x => x.AusbildungsbetriebID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // Cascade: deleting a Schulabschluesse row silently deletes every
                    // apprenticeship row whose AkademischerAbschlussID points to it.
                    table.ForeignKey(
                        name: "FK_BerufsdatenAusbildungen_Schulabschluesse_AkademischerAbschlussID",
                        column: x => x.AkademischerAbschlussID,
                        principalSchema: "QBASE",
                        principalTable: "Schulabschluesse",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // NoAction again: a referenced Teilnahmeverlauf row must have these rows
                    // removed or repointed before it can be deleted.
                    table.ForeignKey(
                        name: "FK_BerufsdatenAusbildungen_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID");
                });
        }
    }
}
