/*
 * Creates one SQL Server table of bookings during the database's initial setup, run as part of the
 * InitialCreate migration's Up step. Each row carries required before, amount and after balances,
 * a required date, optional currency and rate data, and a set of optional integer category IDs.
 * Every row must point to a row in the QCASH Bankverbindungen table and may point to a row in the
 * LIB Dokumente table. No schema argument is passed for the new table, while both referenced
 * tables are named with their own schemas, which must already exist when this runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is an identity column starting at 1 and stepping by 1, so inserts must not supply
            // it. Only BerechtigtExEx, BuchungssaldoVorAT, BetragAT, BuchungssaldoNachAT,
            // ValutaBuchungsdatum01D and BankverbindungID are required. The nvarchar(1) columns
            // hold a single character. The decimal(19,4) columns allow 15 integer and 4 fractional
            // digits, for example 123456789012345.6789, while KursKBTE as decimal(18,10) allows 8
            // and 10, for example 12345678.0123456789. The category ID columns are plain ints with
            // no foreign key declared here, so the database does not check their values.
            migrationBuilder.CreateTable(
                name: "BankverbindungenUmsätze",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BerechtigtExEx = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    StapelID = table.Column<string>(type: "nvarchar(36)", maxLength: 36, nullable: true),
                    ExterneID = table.Column<string>(type: "nvarchar(35)", maxLength: 35, nullable: true),
                    SGD = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    KSAKZJNNB = table.Column<string>(type: "nvarchar(1)", nullable: true),
                    KST = table.Column<string>(type: "nvarchar(34)", maxLength: 34, nullable: true),
                    KSA_PrognosenJNNB3 = table.Column<string>(type: "nvarchar(1)", nullable: true),
                    KSA_TageMin = table.Column<int>(type: "int", nullable: true),
                    KSA_TageMax = table.Column<int>(type: "int", nullable: true),
                    BuchungssaldoMinReportAT = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    BuchungssaldoMaxReportAT = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    BuchungssaldoVorAT = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    BetragAT = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    BewegungKorrekturAT = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    BuchungssaldoNachAT = table.Column<decimal>(type: "decimal(19,4)", nullable: false),
                    ValutaBuchungsdatum01D = table.Column<DateTime>(type: "date", nullable: false),
                    TaxBetrag = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    KonzernumsatzverursachendeLeistung = table.Column<string>(type: "nvarchar(1)", nullable: true),
                    BankverbindungID = table.Column<long>(type: "bigint", nullable: false),
                    BelegID = table.Column<long>(type: "bigint", nullable: true),
                    BankBuchungsschlüssel = table.Column<int>(type: "int", nullable: true),
                    AuftraggeberEmpfängername = table.Column<string>(type: "nvarchar(67)", maxLength: 67, nullable: true),
                    AuftraggeberEmpfängername2 = table.Column<string>(type: "nvarchar(67)", maxLength: 67, nullable: true),
                    Zahlungsreferenz = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MandateReference = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Creditorid = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BIC = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: true),
                    IBAN = table.Column<string>(type: "nvarchar(34)", maxLength: 34, nullable: true),
                    BetragKBTE = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    KursKBTE = table.Column<decimal>(type: "decimal(18,10)", nullable: true),
                    BetragOriginal = table.Column<decimal>(type: "decimal(19,4)", nullable: true),
                    BuPotMandanteCategoryID = table.Column<int>(type: "int", nullable: true),
                    BuPotSubsidiaryCategoryID = table.Column<int>(type: "int", nullable: true),
                    CashRecipientCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMYPotentialCategoryID = table.Column<int>(type: "int", nullable: true),
                    XTaxOnetimeCategoryID = table.Column<int>(type: "int", nullable: true),
                    XTaxPermanentCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMTaxPermanentCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMPredictedCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMOnetimeCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMPermanentCategoryID = table.Column<int>(type: "int", nullable: true),
                    YMSubsidiariesCategoryID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers the identity column alone, so two rows with identical
                    // bookings are still distinct.
                    table.PrimaryKey("PK_BankverbindungenUmsätze", x => x.ID);
                    // Cascade means deleting a Bankverbindungen row also deletes every row here
                    // that references it. Because BankverbindungID is not nullable, each row must
                    // reference an existing ID.
                    table.ForeignKey(
                        name: "FK_BankverbindungenUmsätze_Bankverbindungen_BankverbindungID",
                        column: x => x.BankverbindungID,
                        principalSchema: "QCASH",
                        principalTable: "Bankverbindungen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the referential action is NoAction, and deleting a
                    // Dokumente row still referenced here fails. Rows whose BelegID is null are
                    // not checked against Dokumente.
                    table.ForeignKey(
                        name: "FK_BankverbindungenUmsätze_Dokumente_BelegID",
                        column: x => x.BelegID,
                        principalSchema: "LIB",
                        principalTable: "Dokumente",
                        principalColumn: "ID");
                });
        }
    }
}
