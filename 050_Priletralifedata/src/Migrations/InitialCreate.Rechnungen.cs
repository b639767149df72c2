/*
 * Creates the Rechnungen invoice table as an Entity Framework Core migration step for SQL Server.
 * Up declares an identity key, the invoice columns and eight foreign keys in one CreateTable call.
 * Seven keys point at single ID columns, and one composite key ties each invoice to a contract
 * version. Three of the keys cascade deletes from their parent rows, and the rest keep the
 * database's no-action default.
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
            // The table is created in the default schema, while every referenced table sits in
            // QBASE, QCASH or VALDELOR. Those tables must already exist before this runs. LastUpdate
            // only gets its UTC default when an insert leaves the column out, not on later
            // updates.
            migrationBuilder.CreateTable(
                name: "Rechnungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Rechnungsnummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Rechnungsdatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FälligkeitsDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    KreditorAdresseID = table.Column<int>(type: "int", nullable: true),
                    VertragsNr = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    VertragVersion = table.Column<int>(type: "int", nullable: false),
                    UrRechnung = table.Column<bool>(type: "bit", nullable: true),
                    Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Rabatt = table.Column<double>(type: "float", nullable: true),
                    Versand = table.Column<double>(type: "float", nullable: true),
                    VersandKosten = table.Column<double>(type: "float", nullable: true),
                    TeilRechnung = table.Column<bool>(type: "bit", nullable: true),
                    TeilRechnungID = table.Column<int>(type: "int", nullable: true),
                    VertretungID = table.Column<int>(type: "int", nullable: true),
                    ZahlungsbedingungID = table.Column<int>(type: "int", nullable: true),
                    DebitorAdresseID = table.Column<int>(type: "int", nullable: true),
                    PersonID = table.Column<int>(type: "int", nullable: true),
                    VorlageGruppeID = table.Column<int>(type: "int", nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: true),
                    FirmaID = table.Column<int>(type: "int", nullable: true),
                    VzwRefKey = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    EtaMdeUserID = table.Column<int>(type: "int", nullable: true),
                    EtaMdeUnitID = table.Column<int>(type: "int", nullable: true),
                    EtaSteUserKey = table.Column<int>(type: "int", nullable: true),
                    LastUpdateUserID = table.Column<int>(type: "int", nullable: true),
                    LastUpdate = table.Column<DateTime>(type: "datetime2", nullable: true, defaultValueSql: "(getutcdate())")
                },
                constraints: table =>
                {
                    // ID is the clustered primary key. The identity spec "1, 1" numbers rows 1, 2,
                    // 3 and so on, so inserts must leave ID out.
                    table.PrimaryKey("PK_Rechnungen", x => x.ID);
                    // There is no onDelete here, so the default NoAction applies. SQL Server
                    // refuses to delete an AdressenBase row while any invoice still names it as
                    // debtor.
                    table.ForeignKey(
                        name: "FK_Rechnungen_AdressenBase_DebitorAdresseID",
                        column: x => x.DebitorAdresseID,
                        principalSchema: "QBASE",
                        principalTable: "AdressenBase",
                        principalColumn: "ID");
                    // Cascade means that deleting a FirmenAdressen row also deletes every invoice
                    // whose KreditorAdresseID points at it. A null KreditorAdresseID is never
                    // checked.
                    table.ForeignKey(
                        name: "FK_Rechnungen_FirmenAdressen_KreditorAdresseID",
                        column: x => x.KreditorAdresseID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenAdressen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Like the debtor key, this uses NoAction. A FirmenBase row stays undeletable
                    // while invoices reference it.
                    table.ForeignKey(
                        name: "FK_Rechnungen_FirmenBase_FirmaID",
                        column: x => x.FirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // Deleting a Mandanten row cascades and removes all of its invoices along with
                    // it.
                    table.ForeignKey(
                        name: "FK_Rechnungen_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The PersonenBase link uses NoAction, so a referenced person must be detached
                    // from its invoices before it can be deleted.
                    table.ForeignKey(
                        name: "FK_Rechnungen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // Deleting a payment-terms row in RechnungenZahlungsbedingungen cascades to
                    // every invoice that uses those terms.
                    table.ForeignKey(
                        name: "FK_Rechnungen_RechnungenZahlungsbedingungen_ZahlungsbedingungID",
                        column: x => x.ZahlungsbedingungID,
                        principalSchema: "QCASH",
                        principalTable: "RechnungenZahlungsbedingungen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // A template group cannot be deleted while invoices still point at it through
                    // VorlageGruppeID.
                    table.ForeignKey(
                        name: "FK_Rechnungen_RechnungsvorlageGruppen_VorlageGruppeID",
                        column: x => x.VorlageGruppeID,
                        principalSchema: "QCASH",
                        principalTable: "RechnungsvorlageGruppen",
                        principalColumn: "ID");
                    // This composite key requires Verträge to have a key on the pair VertragsNr
                    // and Version, matched by position. SQL Server skips the check when any part
                    // is null, so an invoice with a null VertragsNr passes whatever VertragVersion
                    // holds. The nvarchar(450) length keeps the key column within the index key
                    // size limit.
                    table.ForeignKey(
                        name: "FK_Rechnungen_Verträge_VertragsNr_VertragVersion",
                        columns: x => new { x.VertragsNr, x.VertragVersion },
                        principalSchema: "VALDELOR",
                        principalTable: "Verträge",
                        principalColumns: new[] { "VertragsNr", "Version" });
                });
        }
    }
}
