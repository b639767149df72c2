/*
 * Builds the AuftraegeKosten table as one step of the InitialCreate migration, which the
 * attributes tie to QlDataContext and the migration ID shown. The private helper
 * AuftraegeKostenTable only queues a CreateTable operation on the MigrationBuilder it receives,
 * and nothing reaches the database until EF Core executes the queued operations. The table holds
 * cost lines with bookkeeping columns, invoice amounts and currency figures. Its foreign keys
 * point at four tables in the QCASH and QBASE schemas, so those tables must exist before this
 * step's SQL runs.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Adds exactly one operation to the caller's builder. Being private, it runs only when
        /// other code in this class calls it, and calling it twice would queue a second creation of
        /// the same table.
        /// </summary>
        private void AuftraegeKostenTable(MigrationBuilder migrationBuilder)
        {
                // No schema argument is passed, so the table is created in the connection's
                // default schema rather than in QCASH or QBASE. Every amount column is
                // decimal(18,2) and keeps two decimal places, so a tax rate of 7.125 is stored as
                // 7.13. Only QDeletionDate and QRechnungCurrencyID accept null. Apart from the
                // identity ID, every other column has no default and must be supplied on insert.
                migrationBuilder.CreateTable(
                name: "AuftraegeKosten",
                columns: table => new
                {
                    //Auftraege Kosten
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QLastMutationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    QCreationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    QDeletionDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QLastMutationTimestampEpocInMs = table.Column<long>(type: "bigint", nullable: false),
                    QDataVersion = table.Column<double>(type: "float", nullable: false),
                    QCompressed = table.Column<bool>(type: "bit", nullable: false),
                    QBase = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    QCash = table.Column<string>(type: "nvarchar(max)", nullable: false),

                    Position = table.Column<int>(type: "int", nullable: false),
                    AuftraegeID = table.Column<long>(type: "bigint", nullable: false),
                    DebitorID = table.Column<long>(type: "bigint", nullable: false),
                    KontoTyp = table.Column<int>(type: "int", nullable: false),
                    KontoID = table.Column<long>(type: "bigint", nullable: false),
                    BetragOriginalRechnung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SteuerartID = table.Column<long>(type: "bigint", nullable: false),
                    SteuersatzOriginalRechnungInProzent = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SteuerID = table.Column<long>(type: "bigint", nullable: false),
                    BetragNettoOriginalRechnung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragAbschlagHoeheOriginalRechnung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragSteuerOriginalRechnung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OriginalRechnungPos = table.Column<int>(type: "int", nullable: false),
                    BetragOriginalRechnungUnitPrice = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    RechnungCurrency = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RechnungPos = table.Column<int>(type: "int", nullable: false),
                    BetragRechnung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragRechnungUnitPrice = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    QRechnungCurrencyID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GueltigVon = table.Column<DateTime>(type: "datetime2", nullable: false),
                    GueltigBis = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BetragGutschriftSkontoabzugMoeglich = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragGutschriftSkontoabzugMoeglichBasiswaehrung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragGutschriftSkontoabzugMoeglichInstancewaehrung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragGezahltBasiswaehrung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BetragGezahltInstancewaehrung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    KursFremdwaehrungZuBasiswaehrung = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    KursFremdwaehrungZuBasiswaehrungManuellGepflegt = table.Column<bool>(type: "bit", nullable: false),
                    Betrag_AnteilHoechstbetrag = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    KursFremdwaehrungZuBasiswaehrungVon = table.Column<DateTime>(type: "datetime2", nullable: false),
                    KursFremdwaehrungZuBasiswaehrungBis = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is the identity ID, which the server fills starting at 1 and
                    // stepping by 1, so inserts leave it unset.
                    table.PrimaryKey("PK_AuftraegeKosten", x => x.ID);
                    // DebitorID is not nullable, so every cost row needs an existing row in
                    // QCASH.AuftraegeDebitoren. With cascade, deleting that debtor also deletes
                    // its cost rows.
                    table.ForeignKey(
                        name: "FK_AuftraegeKosten_AuftraegeDebitoren_DebitorID",
                        column: x => x.DebitorID,
                        principalTable: "AuftraegeDebitoren",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                    // Links each row to its order in QBASE.Auftraege, the only principal outside
                    // QCASH; deleting an order removes all of its cost lines.
                    table.ForeignKey(
                        name: "FK_AuftraegeKosten_Auftraege_AuftraegeID",
                        column: x => x.AuftraegeID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Ties KontoID to QCASH.Konten. KontoTyp is a separate int with no constraint
                    // here, so its value is not checked against the account.
                    table.ForeignKey(
                        name: "FK_AuftraegeKosten_Konten_KontoID",
                        column: x => x.KontoID,
                        principalTable: "Konten",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                    // The tax kind must exist in QCASH.Steuerarten, and deleting it cascades to
                    // these rows. SteuerID gets no foreign key in this table, so the database does
                    // not check it.
                    table.ForeignKey(
                        name: "FK_AuftraegeKosten_Steuerarten_SteuerartID",
                        column: x => x.SteuerartID,
                        principalTable: "Steuerarten",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
