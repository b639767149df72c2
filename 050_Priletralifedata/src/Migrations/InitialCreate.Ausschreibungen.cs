/*
 * Defines the forward step of an Entity Framework Core migration bound to QlDataContext. Up
 * creates the Ausschreibungen table with a Guid primary key and links it to the AuftraegeTypen and
 * Mandanten tables in the QBASE schema. Every column is declared with store type TEXT and a
 * maximum length of 100, so Guid, DateOnly and DateTime values are held as text. Only ID,
 * MandantenID and Bezeichnung are required, and every other column accepts null. Both foreign keys
 * point at the ID columns of the referenced tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "BCA0106:Auto-Property unbedingt erforderlich.", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "BCA0107:Aufrufe unbedingt erforderlich.", Justification = "<Pending>")]
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is given for this table, unlike the two principal tables below,
            // which are named with schema QBASE. AuftraggeberID is a nullable Guid column, but no
            // foreign key is declared on it, so nothing in these constraints ties it to another
            // table.
            migrationBuilder.CreateTable(
                name: "Ausschreibungen",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "TEXT", maxLength: 100, nullable: false),
                    MandantenID = table.Column<Guid>(type: "TEXT", maxLength: 100, nullable: false),
                    Bezeichnung = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    AuftragNr = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    TypID = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Bearbeiter = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Verantwortlich = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Vergabestelle = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Kurzbeschreibung = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Kategorie1 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Kategorie2 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Kategorie3 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Anschrift01 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Anschrift02 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Anschrift03 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Anschrift04 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Telefon = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Telefax = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    EMail = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Stichtag = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    StichtagZeitstempel = table.Column<DateTime>(type: "TEXT", maxLength: 100, nullable: true),
                    Bearbeitung85 = table.Column<DateTime>(type: "TEXT", maxLength: 100, nullable: true),
                    AutomatischAb = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    Bereitstellung = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    TerminKorr = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    TerminPatt = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    AusschreibungAb = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    AusschreibungBis = table.Column<DateOnly>(type: "TEXT", maxLength: 100, nullable: true),
                    AuftraggeberID = table.Column<Guid>(type: "TEXT", maxLength: 100, nullable: true),
                    AuftraggeberBezeichnung = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Unterlagen = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Links = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Kommentar = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    DatumAktualisierung = table.Column<DateTime>(type: "TEXT", maxLength: 100, nullable: true),
                    DateinameAktualisierung = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true)
                },
                constraints: table =>
                {
                    // ID alone forms the key, so a second row with the same Guid is rejected.
                    // Because the column is TEXT, keys are compared in their stored text form.
                    table.PrimaryKey("PK_Ausschreibungen", x => x.ID);
                    // TypID is a nullable string, so a row may have no type at all. No onDelete is
                    // passed, so EF Core's default ReferentialAction.NoAction applies, and
                    // deleting a referenced AuftraegeTypen row does not remove or change these
                    // rows.
                    table.ForeignKey(
                        name: "FK_Ausschreibungen_AuftraegeTypen_TypID",
                        column: x => x.TypID,
                        principalTable: "AuftraegeTypen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // Cascade means that deleting a Mandanten row also deletes every
                    // Ausschreibungen row whose MandantenID holds that ID. For example, removing
                    // one Mandant that has three tenders removes all three. Because MandantenID is
                    // non-nullable, each row must name a Mandant.
                    table.ForeignKey(
                        name: "FK_Ausschreibungen_Mandanten_MandantenID",
                        column: x => x.MandantenID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
