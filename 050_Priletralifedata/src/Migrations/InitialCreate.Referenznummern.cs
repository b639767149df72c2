/*
 * Creates the Referenznummern table as this part of the InitialCreate migration. The table has an
 * identity key, a required kind, and optional links to persons, companies, addresses,
 * acquisitions, curricula, offers, orders, tenders and invoices, plus audit and approval columns.
 * The constraint lambda adds the primary key and ten foreign keys to tables in QBASE, ZALLELIO and
 * QCASH. Only the kind link cascades. The other nine use NoAction, so SQL Server refuses to delete
 * a referenced row while a reference number still points to it.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
namespace Priletra.life.data.Migrations;

partial class InitialCreate
{
    /// <summary>
    /// EF Core calls Up when the migration is applied. The builder only collects operations here,
    /// and they become SQL after the method returns. The ten principal tables must exist by the
    /// time that SQL runs, or the foreign key statements fail.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The table gets no schema argument, so it is created in the connection's default schema,
        // while every principal table sits in QBASE, ZALLELIO or QCASH. LehrcenterID and
        // ReferenzDerMutter have no foreign key, so the database does not check their values. Rows
        // must always carry a kind, a UniqueGuid, a modifier, a modification date, a department
        // and a PriletraBoxStandort, because those columns are not nullable.
        _ = migrationBuilder.CreateTable(
            name: "Referenznummern",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                ArtID = table.Column<int>(type: "int", nullable: false),
                PersonID = table.Column<int>(type: "int", nullable: true),
                FirmaID = table.Column<int>(type: "int", nullable: true),
                VersionNr = table.Column<int>(type: "int", nullable: true),
                AdresseID = table.Column<int>(type: "int", nullable: true),
                AkquiseID = table.Column<int>(type: "int", nullable: true),
                LehrplanID = table.Column<int>(type: "int", nullable: true),
                AngebotID = table.Column<int>(type: "int", nullable: true),
                AuftragID = table.Column<int>(type: "int", nullable: true),
                AusschreibungID = table.Column<int>(type: "int", nullable: true),
                RechnungID = table.Column<int>(type: "int", nullable: true),
                LehrcenterID = table.Column<int>(type: "int", nullable: true, comment: "ID des Lehrcenters, von dem die Referenznummer verwendet wird."),
                UeberschreibCenter = table.Column<bool>(type: "bit", nullable: true),
                ReferenzDerMutter = table.Column<int>(type: "int", nullable: true, comment: "Nur für die Kunden - Referenz: Die Referenznummer der Mutter, von der die Referenz verwendet wird."),
                MehrfachNutzung = table.Column<bool>(type: "bit", nullable: true, comment: "Nur für die Kunden - Referenz: Gibt an, ob die Referenznummer, von mehr als einer Kundenreferenznummer, verwendet wird."),
                MaxUsedReference = table.Column<int>(type: "int", nullable: false, comment: "Nur für die Kunden - Referenz"),
                USt_IdNr = table.Column<string>(type: "nvarchar(max)", nullable: true),
                UniqueGuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                Notice = table.Column<string>(type: "nvarchar(max)", nullable: true),
                IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                ModifiedByUserGuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                ModificationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                IsApproved = table.Column<bool>(type: "bit", nullable: false),
                AbteilungsGuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                PriletraBoxStandort = table.Column<string>(type: "nvarchar(450)", nullable: false),
            },
            constraints: table =>
            {
                // The key is the identity column, so the database hands out IDs starting at 1 and
                // rising by 1. An insert that supplies its own ID fails unless IDENTITY_INSERT is
                // switched on for the table.
                _ = table.PrimaryKey("PK_Referenznummern", x => x.ID);
                // AdresseID is nullable, so a row with no address passes the check. A non-null
                // value must match an AdressenBase ID, and deleting that address fails while a row
                // still references it.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_AdressenBase_AdresseID",
                    column: x => x.AdresseID,
                    principalSchema: "QBASE",
                    principalTable: "AdressenBase",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // Acquisitions follow the same NoAction rule: removing an Akquise row that a
                // reference number uses raises an error instead of clearing AkquiseID.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Akquise_AkquiseID",
                    column: x => x.AkquiseID,
                    principalSchema: "QBASE",
                    principalTable: "Akquise",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // Offers follow the same pattern, so an offer must be unlinked from every
                // Referenznummern row before it can be deleted.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Angebote_AngebotID",
                    column: x => x.AngebotID,
                    principalSchema: "QBASE",
                    principalTable: "Angebote",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // For orders, a Referenznummern row with AuftragID 7 blocks deleting Auftraege row
                // 7 until that column is set to null or the row is removed.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Auftraege_AuftragID",
                    column: x => x.AuftragID,
                    principalSchema: "QBASE",
                    principalTable: "Auftraege",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // Tenders are linked the same way, and leaving AusschreibungID null means the row
                // carries no tender reference.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Ausschreibungen_AusschreibungID",
                    column: x => x.AusschreibungID,
                    principalSchema: "QBASE",
                    principalTable: "Ausschreibungen",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // FirmaID and PersonID are separate nullable columns with no constraint between
                // them, so a row may link a company, a person, both or neither.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_FirmenBase_FirmaID",
                    column: x => x.FirmaID,
                    principalSchema: "QBASE",
                    principalTable: "FirmenBase",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // This key points into ZALLELIO, unlike the QBASE links around it. Moving Lehrpläne
                // to another schema means updating principalSchema here as well.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Lehrpläne_LehrplanID",
                    column: x => x.LehrplanID,
                    principalSchema: "ZALLELIO",
                    principalTable: "Lehrpläne",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // Deleting a person referenced through PersonID is blocked at the database, like
                // the other NoAction links.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_PersonenBase_PersonID",
                    column: x => x.PersonID,
                    principalSchema: "QBASE",
                    principalTable: "PersonenBase",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // Invoices are the only link into QCASH, and RechnungID follows the NoAction rule,
                // so an invoice in use here cannot be deleted.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Rechnungen_RechnungID",
                    column: x => x.RechnungID,
                    principalSchema: "QCASH",
                    principalTable: "Rechnungen",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.NoAction);
                // This is the one cascading key: deleting a Referenznummerarten row deletes every
                // reference number of that kind. Because ArtID is not nullable, every row needs an
                // existing kind, and an insert with an unknown ArtID fails.
                _ = table.ForeignKey(
                    name: "FK_Referenznummern_Referenznummerarten_ArtID",
                    column: x => x.ArtID,
                    principalSchema: "QBASE",
                    principalTable: "Referenznummerarten",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
