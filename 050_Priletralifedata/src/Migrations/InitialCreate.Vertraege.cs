/*
 * Creates the SQL Server table Verträge as an Entity Framework Core migration. Each row holds one
 * version of a contract, identified by contract number plus version number. Each row carries Seq*
 * tracking columns, customer, product, payment and pension data, and links to four tables in the
 * schemas QBASE, QCASH and VALDELOR. The attributes bind the migration to QlDataContext and give
 * it the id that EF Core records once it has been applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data;

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// Initial Create
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core calls Up when applying this migration. The MigrationBuilder only collects the
        /// create-table operation, which is then turned into SQL. The column types, such as
        /// nvarchar, datetime2 and getdate(), are SQL Server specific, so the script targets that
        /// server.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A default only fills a column when an INSERT leaves it out. For example, a row
            // inserted without Ankuendigungsfrist, Pensionsalter, Typ and Status gets 14, 65, 'V'
            // and 1. SeqEnd, SeqAt, Beginn, EndeLaufzeit, VLFaelligkeit and VLBetrag are non-null
            // with no default, so every insert must supply them. The key columns use nvarchar(450)
            // because 450 two-byte characters give 900 bytes, which keeps them within SQL Server's
            // index key size. Each decimal(14,2) column holds at most 12 digits before the point
            // and 2 after, so its largest value is 999999999999.99.
            migrationBuilder.CreateTable(
                name: "Verträge",
                columns: table => new
                {
                    ProduktID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    VertragsNr = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Version = table.Column<int>(type: "int", nullable: false),
                    SeqStart = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getdate()"),
                    SeqEnd = table.Column<DateTime>(type: "datetime2", nullable: false),
                    SeqAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    SeqOp = table.Column<string>(type: "nvarchar(8)", maxLength: 8, nullable: false),
                    Seq = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    SeqUser = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    SeqHost = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    SeqHash = table.Column<byte[]>(type: "varbinary(64)", maxLength: 64, nullable: true),
                    SeqCount = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((0))"),
                    KundeID = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: false),
                    Branche = table.Column<short>(type: "smallint", nullable: false, defaultValueSql: "((0))"),
                    Beginn = table.Column<DateTime>(type: "date", nullable: false),
                    EndeLaufzeit = table.Column<DateTime>(type: "date", nullable: false),
                    Ankuendigungsfrist = table.Column<short>(type: "smallint", nullable: false, defaultValueSql: "((14))"),
                    ZahlungsbedingungID = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: false),
                    Vertrag = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    extVertrag = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Typ = table.Column<string>(type: "char(1)", unicode: false, fixedLength: true, maxLength: 1, nullable: false, defaultValueSql: "('V')"),
                    VertragsartID = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((1))"),
                    BefristungDatum = table.Column<DateTime>(type: "date", nullable: true),
                    BefristungGrund = table.Column<string>(type: "nvarchar(MAX)", nullable: true),
                    Liefergegenstand = table.Column<string>(type: "nvarchar(MAX)", nullable: true),
                    Extern = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "((0))"),
                    Jahrespraemie = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    VLPflichtig = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "((0))"),
                    VLSatz = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    VLZinssatz = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    VLZeitraum = table.Column<short>(type: "smallint", nullable: false, defaultValueSql: "((0))"),
                    VLFaelligkeit = table.Column<DateTime>(type: "date", nullable: false),
                    VLBetrag = table.Column<decimal>(type: "decimal(14,2)", nullable: false),
                    VLSteuer = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    VLGutschrift = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "((0))"),
                    Zahlungsweise = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((1))"),
                    Zahlungszeitraum = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((1))"),
                    Zahlungspflichtig = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "((0))"),
                    AbrechnungsProdukt = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true),
                    AbrechnungsVertrag = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true),
                    AbrechnungsFirma = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: true),
                    Versicherungssumme = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    Ruhegehalt = table.Column<decimal>(type: "decimal(14,2)", nullable: false, defaultValueSql: "((0))"),
                    Pensionsalter = table.Column<short>(type: "smallint", nullable: false, defaultValueSql: "((65))")
                },
                constraints: table =>
                {
                    // The key is composite, so one contract number can have many rows, one per
                    // version. For example, (A1, 1) and (A1, 2) can coexist, but a second (A1, 1)
                    // is rejected. ProduktID is not part of the key, so the product alone does not
                    // tell versions apart.
                    table.PrimaryKey("PK_Verträge", x => new { x.VertragsNr, x.Version });
                    // Deleting a company in QBASE.FirmenBase also deletes every Verträge row whose
                    // KundeID points to it, including all versions. KundeID is limited to 11
                    // characters, so it must fit the referenced ID values.
                    table.ForeignKey(
                        name: "FK_Verträge_FirmenBase_KundeID",
                        column: x => x.KundeID,
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a product in QBASE.Produkte cascades in the same way and removes
                    // all contract rows, and all their versions, that use that product.
                    table.ForeignKey(
                        name: "FK_Verträge_Produkte_ProduktID",
                        column: x => x.ProduktID,
                        principalTable: "Produkte",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given here, so EF Core's default of NoAction applies.
                    // Deleting a payment term that a contract row still references therefore fails
                    // instead of removing the contracts.
                    table.ForeignKey(
                        name: "FK_Verträge_RechnungenZahlungsbedingungen_ZahlungsbedingungID",
                        column: x => x.ZahlungsbedingungID,
                        principalTable: "RechnungenZahlungsbedingungen",
                        principalColumn: "ID",
                        principalSchema: "QCASH");
                    // Removing a contract type in VALDELOR also cascades to every contract of that
                    // type. The four principal tables sit in other schemas, so those tables and
                    // schemas must already exist before this migration runs.
                    table.ForeignKey(
                        name: "FK_Verträge_Vertragsarten_VertragsartID",
                        column: x => x.VertragsartID,
                        principalTable: "Vertragsarten",
                        principalColumn: "ID",
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
