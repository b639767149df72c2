/*
 * Creates the PostgreSQL table for assessment records through an EF Core migration bound to
 * QlDataContext. Up makes one CreateTable call with a column map and a constraint block, and EF
 * Core turns both into table creation with a primary key and four foreign keys. Three of those
 * keys point to tables in the LIB and EMAW schemas and refuse deletes while rows are referenced;
 * the fourth points to ZALLELIO. Most answer columns are short required strings, while scores and
 * sick-leave counts are nullable integers. The #nullable disable directive only turns off
 * reference-nullability analysis here; whether a column accepts NULL is decided by each nullable:
 * argument.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Priletra.life.data.Persistence;

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// Binds this migration to QlDataContext, so EF Core lists and applies it only for that
    /// context. The Migration attribute supplies the ID that EF Core uses to order migrations and
    /// that it records in its history table after Up succeeds. If that ID is changed, a database
    /// that already has the table sees the migration as new and runs Up again, and the table
    /// creation then fails because the table already exists.
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the assessments table together with its foreign keys. The principal tables
        /// LIB.Dokumente, EMAW.Ereignisse and ZALLELIO.Zielvereinbarungen must already exist when this
        /// runs. Otherwise adding the constraints fails and the table is not created.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each nullable: false column becomes NOT NULL, so an insert that passes a null string
            // fails, while an empty string is accepted. PostgreSQL enforces the varchar lengths:
            // writing a 17-character value to a character varying(16) column such as OP raises an
            // error instead of storing 16 characters, unless the extra characters are all spaces.
            // OrganisationseinheitType is plain text and has no length limit. No schema is passed
            // for this table, while every principal table below names one. Column and table names
            // keep their case and umlauts, for example Führung, so handwritten SQL must put them
            // in double quotes.
            migrationBuilder.CreateTable(
                name: "Beurteilungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Nr = table.Column<int>(type: "integer", nullable: false),
                    DokumentID = table.Column<int>(type: "integer", nullable: false),
                    Version = table.Column<Guid>(type: "uuid", nullable: false),
                    EreignisEreignisID = table.Column<int>(type: "integer", nullable: true),
                    AntwortEreignisEreignisID = table.Column<int>(type: "integer", nullable: true),
                    ZielvereinbarungID = table.Column<int>(type: "integer", nullable: true),
                    OP = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Datum = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Jahr = table.Column<int>(type: "integer", nullable: true),
                    Monat = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    QPstatus = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Antwortschluessel = table.Column<int>(type: "integer", nullable: false),
                    Feld04 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld05 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld06 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld07 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld08 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld09 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld10 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld11 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld12 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld13 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld14 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld15 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld16 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld17 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld18 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld19 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld20 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld21 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Feld22 = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    KeyValue = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: false),
                    TextKey = table.Column<string>(type: "character varying(64)", maxLength: 64, nullable: false),
                    TextValue = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    VN = table.Column<int>(type: "integer", nullable: false),
                    NN = table.Column<int>(type: "integer", nullable: false),
                    Burnout = table.Column<int>(type: "integer", nullable: true),
                    Depression = table.Column<int>(type: "integer", nullable: true),
                    MobbingLeicht = table.Column<int>(type: "integer", nullable: true),
                    MobbingMittel = table.Column<int>(type: "integer", nullable: true),
                    MobbingSchwer = table.Column<int>(type: "integer", nullable: true),
                    PTBS = table.Column<int>(type: "integer", nullable: true),
                    Resilienz = table.Column<int>(type: "integer", nullable: true),
                    ErgSoKo = table.Column<int>(type: "integer", nullable: true),
                    Assistance = table.Column<int>(type: "integer", nullable: true),
                    StressQ = table.Column<string>(type: "character varying(20)", maxLength: 20, nullable: false),
                    Zusatz = table.Column<string>(type: "character varying(30)", maxLength: 30, nullable: false),
                    Mitarbeiter = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    MitarbeiterEmail = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    Vorgesetzter = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    VorgesetzterEmail = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    Vorgesetzter2 = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    Vorgesetzter2Email = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    Anlass = table.Column<string>(type: "character varying(40)", maxLength: 40, nullable: false),
                    AnlassAndere = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zyklus = table.Column<int>(type: "integer", nullable: true),
                    Aktiv = table.Column<bool>(type: "boolean", nullable: true),
                    BeginnZeitraum = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    EndeZeitraum = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Geschlecht = table.Column<string>(type: "character varying(8)", maxLength: 8, nullable: false),
                    Alter = table.Column<int>(type: "integer", nullable: true),
                    Gefaehrdung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    KrankenstandArbeitsunfall = table.Column<int>(type: "integer", nullable: true),
                    KrankenstandBurnout = table.Column<int>(type: "integer", nullable: true),
                    KrankenstandDepression = table.Column<int>(type: "integer", nullable: true),
                    KrankenstandErkrankungPsychisch = table.Column<int>(type: "integer", nullable: true),
                    KrankenstandErkrankungPhysisch = table.Column<int>(type: "integer", nullable: true),
                    OrganisationseinheitType = table.Column<string>(type: "text", nullable: false),
                    Organisationseinheit1 = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    Organisationseinheit2 = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    Organisationseinheit3 = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    Organisationseinheit4 = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    Organisationseinheit5 = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    Arbeitsbereich = table.Column<string>(type: "character varying(12)", maxLength: 12, nullable: false),
                    MA = table.Column<int>(type: "integer", nullable: false),
                    MAw = table.Column<int>(type: "integer", nullable: false),
                    MAm = table.Column<int>(type: "integer", nullable: false),
                    Datenbasis = table.Column<int>(type: "integer", nullable: true),
                    Freigeigabe = table.Column<int>(type: "integer", nullable: true),
                    Heute = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Benutzer = table.Column<string>(type: "character varying(24)", maxLength: 24, nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: true),
                    VonDatum = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    BisDatum = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    IgnoreDemografie = table.Column<bool>(type: "boolean", nullable: true),
                    PdfFileName = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: false),
                    PsyWarn = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: false),
                    PsyWarnAk = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: false),
                    Author = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    LastModified = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    ModifiedBy = table.Column<Guid>(type: "uuid", nullable: false),
                    WinId = table.Column<Guid>(type: "uuid", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    f202 = table.Column<int>(type: "integer", nullable: false),
                    POID = table.Column<Guid>(type: "uuid", nullable: false),
                    Soll = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Moeglichkeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Probleme = table.Column<string>(type: "character varying(8)", maxLength: 8, nullable: false),
                    Kultur = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Trainig = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Betriebsklima = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Organisationsqualität = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Raumklima = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Raumbeleuchtung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Raumakustik = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Arbeitsmittel = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Angstvorbeugung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Burnoutvorbeugung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Mobbingvorbeugung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Kommunikation = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Erfolgserwartung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Frust = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Teamarbeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Anerkennung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Führung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Sinnerleben = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Einbeziehung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Motivation = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Loyalitat = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Aufstieg = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    PsyZufrieden = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zeitdruck = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Arbeitsklarheit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Distanzierung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Interesse = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Umgebungslaerm = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Flächennutzung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Arbeitsplatz = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ArbEinst = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ArbFreude = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Gestaltungsfreiraum = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    LangeInsekt = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    FehlendePausen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    LangeArbeitszeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zeitliches = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    BurnoutFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    DepressionFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    MobbingFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ErschoepfungFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AngstFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AngstzustandFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Sorgen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ZweifelnFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zukunftsbrtr = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AusgebranntFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Gefuehlswelt = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    InteresseVerloren = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    EinsatzbFrueh = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Aengsten = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zweifeln = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Koerperlich = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Hilflosigkeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Freizeitbelast = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Einsamkeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Korperlichev = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Seelischev = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Arbeitsunfaelle = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Naturkatastrophen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Ueberfaelle = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Ueberfordert = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Aggression = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Beurteilung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Bewertung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Perspektive = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Uebermut = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Belohnung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Ansehen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    FreundFamilL = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Selbstwert = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Zusammenarbeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AusgrenzungBelch = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Mobbingfälle = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Agg = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Unfairer = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    HinweisMobE = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    FehlendeZurueckhaltung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    KaumFreizeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    FehlendeErholung = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    DauerhafterDruck = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    LeidenSchaft = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Kranksein = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    HinweisBurnout = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ZuFruehEntschieden = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    KeineLustMehr = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    UnabhaengigKraft = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Tod = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Panik = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Ausgebrannt = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    PsychischeBelast = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Konzentrationssch = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Schwermut = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Hoffnungslos = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    SelbstzweifelB = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    MinderwertigB = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Schuldgefuehle = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    GefuehlAmEnde = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    RuehrigB = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    FremdeHilfe = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    OhneTroest = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Interessegefuehl = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Lebensfreude = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Appetitprobleme = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    SorgenWutD = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AlleinStehenD = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AngstzustandD = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Angst = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Temperamenten = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    AgressionD = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Ausweichen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Besorgnis = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Nachtaufwachen = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Grauender = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    ZielhoeherD = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false),
                    Glaeubigkeit = table.Column<string>(type: "character varying(16)", maxLength: 16, nullable: false)
                },
                constraints: table =>
                {
                    // ID is the only primary-key column, and this migration adds no unique
                    // constraint on Nr, DokumentID or Version, so several rows may share those
                    // values. Because ID is generated by default rather than always, an insert may
                    // set ID itself. An explicit value does not advance the identity sequence, so
                    // a later generated value can equal that row's ID, and that insert then fails
                    // on PK_Beurteilungen.
                    table.PrimaryKey("PK_Beurteilungen", x => x.ID);
                    // DokumentID is NOT NULL, so every assessment must reference an existing
                    // LIB.Dokumente row when it is inserted or updated. With NoAction, PostgreSQL
                    // rejects deleting a document or changing its ID while any assessment still
                    // points at it. Because the column cannot be set to null, those assessments
                    // must first be deleted or moved to another document. Dokumente.ID must carry
                    // a primary key or unique constraint, or PostgreSQL refuses to create this
                    // key. Up creates no index on DokumentID, and PostgreSQL adds none by itself,
                    // so each such check has to scan Beurteilungen.
                    table.ForeignKey(
                        name: "FK_Beurteilungen_Dokumente_DokumentID",
                        column: x => x.DokumentID,
                        principalTable: "Dokumente",
                        principalColumn: "ID",
                        principalSchema: "LIB",
                        onDelete: ReferentialAction.NoAction);
                    // This key and the next both point to EMAW.Ereignisse.EreignisID, so one
                    // assessment can link two events, and nothing here stops both columns from
                    // holding the same ID. The column is nullable, and a row with null here is not
                    // checked against Ereignisse. With NoAction, an event that is still referenced
                    // through either column cannot be deleted. Setting the column to null first,
                    // or deleting the assessment, lets that delete go through. The constraint
                    // names follow the FK_table_principal_column pattern, which keeps the two keys
                    // to the same table distinct.
                    table.ForeignKey(
                        name: "FK_Beurteilungen_Ereignisse_AntwortEreignisEreignisID",
                        column: x => x.AntwortEreignisEreignisID,
                        principalTable: "Ereignisse",
                        principalColumn: "EreignisID",
                        principalSchema: "EMAW",
                        onDelete: ReferentialAction.NoAction);
                    // The same rules apply to EreignisEreignisID: a non-null value must match an
                    // existing EreignisID when the row is written, so an event row has to exist
                    // before any assessment that names it. For example, an insert with
                    // EreignisEreignisID 7 fails while event 7 is absent and succeeds with null.
                    // EreignisID must be a primary key or carry a unique constraint in Ereignisse
                    // for either key to be created. Neither event key removes assessments:
                    // deleting an event either fails or, once no column references it, goes
                    // through.
                    table.ForeignKey(
                        name: "FK_Beurteilungen_Ereignisse_EreignisEreignisID",
                        column: x => x.EreignisEreignisID,
                        principalTable: "Ereignisse",
                        principalColumn: "EreignisID",
                        principalSchema: "EMAW",
                        onDelete: ReferentialAction.NoAction);
                    // This is the only cascading key. Deleting a ZALLELIO.Zielvereinbarungen row
                    // deletes every assessment that points to it in the same statement, including
                    // all stored answers and scores. Rows with a null ZielvereinbarungID are never
                    // affected by such a delete. Adding another cascading key from
                    // Zielvereinbarungen to Dokumente or Ereignisse would create a second delete
                    // path that SQL Server may reject.
                    table.ForeignKey(
                        name: "FK_Beurteilungen_Zielvereinbarungen_ZielvereinbarungID",
                        column: x => x.ZielvereinbarungID,
                        principalTable: "Zielvereinbarungen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });

        }
    }
}
