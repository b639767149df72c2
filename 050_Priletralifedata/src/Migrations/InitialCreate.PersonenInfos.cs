/*
 * Creates the PersonenInfos table as the Up step of the InitialCreate migration, which Entity
 * Framework Core runs when it applies migrations to the database. Each row holds extra data for
 * one person and is keyed by that person's ID from QBASE.PersonenBase, so a row can only be
 * inserted after the matching person exists. Three optional columns point to contact rows in
 * QBASE.Kontakte. Almost every other column is declared NOT NULL, so code that writes to this
 * table must supply a value for each of them, such as a date or an empty string.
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
            // No schema is passed here, so the table goes into the migration's default schema,
            // unlike the QBASE tables it refers to. PersonID has no identity setting, so the
            // database does not generate it, and each insert must supply the ID of an existing
            // person. The decimal(18,2) columns hold at most two fractional digits and sixteen
            // integer digits. The DateOnly columns map to SQL date, which stores no time of day,
            // and because they are all non-nullable, an unknown date must still be written as some
            // concrete value.
            migrationBuilder.CreateTable(
                name: "PersonenInfos",
                columns: table => new
                {
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    GebAngemeldet = table.Column<DateOnly>(type: "date", nullable: false),
                    PNummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    SozNummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    KrankenkasseID = table.Column<int>(type: "int", nullable: true),
                    Bankverbindung = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    IBAN = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    BIC = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    IstOek = table.Column<bool>(type: "bit", nullable: false),
                    BDNummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    BDGueltigBis = table.Column<DateOnly>(type: "date", nullable: false),
                    MarkiertVon = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IstMarkiert = table.Column<bool>(type: "bit", nullable: false),
                    VersorgungsamtID = table.Column<int>(type: "int", nullable: true),
                    BeantragungAussichtKV = table.Column<DateOnly>(type: "date", nullable: false),
                    Beginn_Hartz = table.Column<DateOnly>(type: "date", nullable: false),
                    Ende_Hartz = table.Column<DateOnly>(type: "date", nullable: false),
                    BeantragungAussichtHartz = table.Column<DateOnly>(type: "date", nullable: false),
                    ErsteAnmeldungAA = table.Column<DateOnly>(type: "date", nullable: false),
                    AktuelleAnmeldungAA = table.Column<DateOnly>(type: "date", nullable: false),
                    Beginn_AA = table.Column<DateOnly>(type: "date", nullable: false),
                    Ende_AA = table.Column<DateOnly>(type: "date", nullable: false),
                    BeantragungPKV = table.Column<DateOnly>(type: "date", nullable: false),
                    BWIHabenDuerfenGetSetzt = table.Column<DateOnly>(type: "date", nullable: false),
                    BeantragungSKV = table.Column<DateOnly>(type: "date", nullable: false),
                    BeantragungAABeitragszahlung = table.Column<DateOnly>(type: "date", nullable: false),
                    ErstePKVAnmeldung = table.Column<DateOnly>(type: "date", nullable: false),
                    AktuelleSKVAnmeldung = table.Column<DateOnly>(type: "date", nullable: false),
                    Beginn_SKV = table.Column<DateOnly>(type: "date", nullable: false),
                    Ende_SKV = table.Column<DateOnly>(type: "date", nullable: false),
                    BeantragungSGBXII = table.Column<DateOnly>(type: "date", nullable: false),
                    HEVG = table.Column<bool>(type: "bit", nullable: false),
                    HEVG_Beginn = table.Column<DateOnly>(type: "date", nullable: false),
                    HEVG_End = table.Column<DateOnly>(type: "date", nullable: false),
                    BHVG = table.Column<bool>(type: "bit", nullable: false),
                    BEEG = table.Column<bool>(type: "bit", nullable: false),
                    BKGG = table.Column<bool>(type: "bit", nullable: false),
                    GKV = table.Column<bool>(type: "bit", nullable: false),
                    KU = table.Column<bool>(type: "bit", nullable: false),
                    KV = table.Column<bool>(type: "bit", nullable: false),
                    RV = table.Column<bool>(type: "bit", nullable: false),
                    UV = table.Column<bool>(type: "bit", nullable: false),
                    BWI = table.Column<bool>(type: "bit", nullable: false),
                    PKV_PPV = table.Column<bool>(type: "bit", nullable: false),
                    PSV = table.Column<bool>(type: "bit", nullable: false),
                    SKV = table.Column<bool>(type: "bit", nullable: false),
                    AA = table.Column<bool>(type: "bit", nullable: false),
                    SGB_II = table.Column<bool>(type: "bit", nullable: false),
                    SGB_XII = table.Column<bool>(type: "bit", nullable: false),
                    Sonstige = table.Column<bool>(type: "bit", nullable: false),
                    RentenanstaltID = table.Column<int>(type: "int", nullable: true),
                    Eintritt = table.Column<DateOnly>(type: "date", nullable: false),
                    Austritt = table.Column<DateOnly>(type: "date", nullable: false),
                    Selbststaendig = table.Column<bool>(type: "bit", nullable: false),
                    TaetigkeitBeschreibung = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    Steuerklasse = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    Versicherungsart = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Stundensatz = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Prozentsatz_HB = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Prozentsatz_HotD = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ArbeitszeitProWoche = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Abteilung = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Insolvenz = table.Column<bool>(type: "bit", nullable: false),
                    KeinVorstrafenregister = table.Column<bool>(type: "bit", nullable: false),
                    KeinPfaendungsvermerk = table.Column<bool>(type: "bit", nullable: false),
                    Variante = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Programm = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // PersonID is both the primary key and a foreign key, so each person can have
                    // at most one PersonenInfos row. For example, a second insert with PersonID 7
                    // fails with a key violation.
                    table.PrimaryKey("PK_PersonenInfos", x => x.PersonID);
                    // KrankenkasseID is nullable, so a row may exist without a linked contact.
                    // When it is set, it must match an existing QBASE.Kontakte ID. No onDelete is
                    // given, so the referential action defaults to NoAction, and the database
                    // rejects deleting a contact that is still referenced here.
                    table.ForeignKey(
                        name: "FK_PersonenInfos_Kontakte_KrankenkasseID",
                        column: x => x.KrankenkasseID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // RentenanstaltID follows the same rule as KrankenkasseID: it is optional,
                    // must match a Kontakte ID when set, and blocks deletion of that contact while
                    // it is referenced.
                    table.ForeignKey(
                        name: "FK_PersonenInfos_Kontakte_RentenanstaltID",
                        column: x => x.RentenanstaltID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // VersorgungsamtID follows the same pattern. All three contact keys point to
                    // the same Kontakte table, so one contact row can be referenced in several
                    // roles at once, even within a single person's row.
                    table.ForeignKey(
                        name: "FK_PersonenInfos_Kontakte_VersorgungsamtID",
                        column: x => x.VersorgungsamtID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // Cascade delete ties this row's lifetime to its person. Deleting PersonenBase
                    // row 7 also removes the PersonenInfos row with PersonID 7, so this table
                    // needs no separate cleanup when a person is deleted.
                    table.ForeignKey(
                        name: "FK_PersonenInfos_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
