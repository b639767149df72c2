/*
 * Creates the Banktransaktionen table when this migration is applied. Up only describes the table
 * through MigrationBuilder calls, and Entity Framework Core turns them into SQL Server DDL. Each
 * row is one bank transaction belonging to exactly one MandantID and is keyed by a
 * database-generated ID. Most columns are nullable bit flags, amounts or length-limited text. The
 * constraints link a row to its Mandanten owner, which deletes it with cascade, to an optional
 * parent row in the same table, and to optional debtor and creditor Bankverbindungen rows. The
 * tables named in those constraints must already exist when this DDL runs, because SQL Server
 * checks a foreign key's target at creation time.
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
            // ID is an identity column with seed 1 and increment 1, so SQL Server numbers inserted
            // rows 1, 2, 3 and so on, and inserts must not supply a value. The rowguid column gets
            // NEWID() from the server whenever an insert omits it. At the database level, only ID,
            // rowguid, MandantID, LfdBankTransaktionsNummer and Mahnsperre reject NULL. Mahnsperre
            // has no default, so every insert must provide it. Because the other bit columns are
            // nullable, each of them can hold three states: true, false or NULL. Columns typed
            // date keep only the calendar day and drop any time of day.
            migrationBuilder.CreateTable(
                name: "Banktransaktionen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    rowguid = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "NEWID()"),
                    MandantID = table.Column<long>(type: "bigint", nullable: false),
                    LfdBankTransaktionsNummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Buchungsdatum = table.Column<DateTime>(type: "date", nullable: true),
                    Verwendungszweck = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Bankname = table.Column<string>(type: "nvarchar(118)", maxLength: 118, nullable: true),
                    Buchungstext = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    Buchungstyp = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Waehrung = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: true),
                    Zeilennummer = table.Column<int>(type: "bigint", nullable: true),
                    IBAN = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    DebitorBankverbindungID = table.Column<long>(type: "bigint", nullable: true),
                    KreditorBankverbindungID = table.Column<long>(type: "bigint", nullable: true),
                    PrivatKonto = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    AnzahlBuchungen = table.Column<long>(type: "bigint", nullable: true),
                    SummeSoll = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    SummeHaben = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    Saldo = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    Kommentar = table.Column<string>(type: "nvarchar(4000)", maxLength: 4000, nullable: true),
                    Umstellungsbuchung = table.Column<bool>(type: "bit", nullable: true),
                    Zinszahlung = table.Column<bool>(type: "bit", nullable: true),
                    ParentBanktransaktionID = table.Column<long>(type: "bigint", nullable: true),
                    Anzahlung = table.Column<bool>(type: "bit", nullable: true),
                    Betrag = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    Refix_Kurztext = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Refix_Aenderungsdialog_Erledigt = table.Column<bool>(type: "bit", nullable: true),
                    UID = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    UserID = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    Buchungscheck = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung = table.Column<bool>(type: "bit", nullable: true),
                    InternerBuchungstext = table.Column<string>(type: "nvarchar(4000)", maxLength: 4000, nullable: true),
                    BuchungGelernt = table.Column<bool>(type: "bit", nullable: true),
                    OCRErkannt = table.Column<bool>(type: "bit", nullable: true),
                    LoeschPruefung = table.Column<bool>(type: "bit", nullable: true),
                    Storniert = table.Column<bool>(type: "bit", nullable: true),
                    WurdeStorniert = table.Column<bool>(type: "bit", nullable: true),
                    ManuellAngelegt = table.Column<bool>(type: "bit", nullable: true),
                    Anzahlung_Erloes_SK315 = table.Column<bool>(type: "bit", nullable: true),
                    Anzahlung_Erloes_SK301 = table.Column<bool>(type: "bit", nullable: true),
                    Anzahlung_Erloes_SK305 = table.Column<bool>(type: "bit", nullable: true),
                    Anzahlung_Erloes_SK309 = table.Column<bool>(type: "bit", nullable: true),
                    Anzahlung_Erloes_SK311 = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung_Erloes_SK315 = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung_Erloes_SK301 = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung_Erloes_SK305 = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung_Erloes_SK309 = table.Column<bool>(type: "bit", nullable: true),
                    Zuordnung_Erloes_SK311 = table.Column<bool>(type: "bit", nullable: true),
                    DebitorenBestaetigung = table.Column<bool>(type: "bit", nullable: true),
                    DebitorenBestaetigungGelesen = table.Column<bool>(type: "bit", nullable: true),
                    KreditorenBestaetigung = table.Column<bool>(type: "bit", nullable: true),
                    KreditorenBestaetigungGelesen = table.Column<bool>(type: "bit", nullable: true),
                    AkonyID = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Original_AusDatei_Waehrung = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: true),
                    Original_AusDatei_Betrag = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    Original_AusDatei_Kurs = table.Column<decimal>(type: "decimal(16,10)", nullable: true),
                    Original_AusDatei_IBAN = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: true),
                    Belegfeld1 = table.Column<string>(type: "nvarchar(220)", maxLength: 220, nullable: true),
                    Belegfeld2 = table.Column<string>(type: "nvarchar(220)", maxLength: 220, nullable: true),
                    Umsatzart = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: true),
                    BuchungspostenExistieren = table.Column<bool>(type: "bit", nullable: true),
                    ManuellBearbeitet = table.Column<bool>(type: "bit", nullable: true),
                    Mahnsperre = table.Column<bool>(type: "bit", nullable: false),
                    Datev_Uebergabe = table.Column<bool>(type: "bit", nullable: true),
                    Datev_Uebergabe_Wert = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    IdentifierDerBank = table.Column<string>(type: "nvarchar(35)", maxLength: 35, nullable: true),
                    ImJournal = table.Column<bool>(type: "bit", nullable: true),
                    innerhalb_Storno_Zeitraum = table.Column<bool>(type: "bit", nullable: true),
                    MahnungVerschickt = table.Column<long>(type: "bigint", nullable: true),
                    Fehler_Von_Refix = table.Column<string>(type: "nvarchar(4000)", maxLength: 4000, nullable: true),
                    LetzteVorgeschlageneAufgabeID = table.Column<long>(type: "bigint", nullable: true),
                    Zuordnung_Erloes_Applied = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Zuordnung_Erloes_History = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Anzahlung_Erloes_History = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Anzahlung_Erloes_Applied = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    OP_Mahnsperre_Applied = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    OP_Mahnsperre_History = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Importkanal = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    AkonyMandantenID = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    ExterneBanktransaktionIDVonQBank = table.Column<long>(type: "bigint", nullable: true),
                    SaldoNachUmsatz = table.Column<decimal>(type: "decimal(16,4)", nullable: true),
                    NichtMahnen = table.Column<bool>(type: "bit", nullable: true),
                    NichtMahnen_Datum = table.Column<DateTime>(type: "date", nullable: true),
                    Storno_BuchungDurchUns = table.Column<bool>(type: "bit", nullable: true),
                    OP_Mahnsperre_Notiz = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    DatevLink = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    Beleg_Vorgeschlagen_Text = table.Column<string>(type: "nvarchar(220)", maxLength: 220, nullable: true),
                    NichtZuordnen_SetztSichVonSelbstZurueck = table.Column<bool>(type: "bit", nullable: true),
                    DateinameMt940 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    HashMt940 = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true)
                },
                constraints: table =>
                {
                    // The primary key named PK_Banktransaktionen sits on the identity ID. Every
                    // foreign key below, including the self-reference, points at this single
                    // column.
                    table.PrimaryKey("PK_Banktransaktionen", x => x.ID);
                    // This self-reference lets a row name another Banktransaktionen row as its
                    // parent. ParentBanktransaktionID is nullable, so rows without a parent store
                    // NULL. No onDelete is given, so MigrationBuilder uses NoAction. If row 7 has
                    // ParentBanktransaktionID 3, deleting row 3 is refused until row 7's reference
                    // is cleared or row 7 is removed.
                    table.ForeignKey(
                        name: "FK_Banktransaktionen_Banktransaktionen_ParentBanktransaktionID",
                        column: x => x.ParentBanktransaktionID,
                        principalSchema: "QCASH",
                        principalTable: "Banktransaktionen",
                        principalColumn: "ID");
                    // DebitorBankverbindungID optionally points at a Bankverbindungen row and may
                    // be NULL. With the default NoAction, deleting a bank connection that any
                    // transaction still uses as its debtor side fails, and those transactions stay
                    // unchanged.
                    table.ForeignKey(
                        name: "FK_Banktransaktionen_Bankverbindungen_DebitorBankverbindungID",
                        column: x => x.DebitorBankverbindungID,
                        principalSchema: "QCASH",
                        principalTable: "Bankverbindungen",
                        principalColumn: "ID");
                    // The creditor reference targets the same Bankverbindungen table as the debtor
                    // one, so each constraint needs its own name. A row may fill either, both or
                    // neither. When both are filled, nothing here stops them from holding the same
                    // ID. Deleting a referenced bank connection is refused here too.
                    table.ForeignKey(
                        name: "FK_Banktransaktionen_Bankverbindungen_KreditorBankverbindungID",
                        column: x => x.KreditorBankverbindungID,
                        principalSchema: "QCASH",
                        principalTable: "Bankverbindungen",
                        principalColumn: "ID");
                    // MandantID is not nullable and points into the QBASE schema, so every
                    // transaction must belong to an existing Mandanten row. Cascade means that
                    // deleting one Mandanten row also removes all of its Banktransaktionen rows in
                    // the same statement. This is the only constraint in the table that deletes
                    // rows instead of blocking the delete.
                    table.ForeignKey(
                        name: "FK_Banktransaktionen_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
