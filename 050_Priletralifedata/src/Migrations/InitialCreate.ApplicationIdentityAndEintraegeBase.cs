/*
 * Defines an Entity Framework Core migration, bound to QlDataContext by its attribute, that builds
 * three tables in the database's default schema. Up creates ApplicationRole and ApplicationUsers,
 * which have identity keys and share the same nine trailing NOT NULL columns, and then
 * EintraegeBase, a wide table whose key values the caller supplies. EintraegeBase has foreign keys
 * to two tables in other schemas that this migration does not create, so those tables must already
 * exist before Up runs. Down drops the three tables and leaves those two principal tables in
 * place. EF Core orders migrations by the string in the Migration attribute and records it in its
 * history table once Up succeeds.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// InitialCreate
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The "1, 1" identity annotation makes SQL Server assign Id with seed 1 and increment
            // 1. The first row gets 1, the next 2, and so on, so inserts leave Id out. SQL Server
            // does not reuse a value when a row is deleted or an insert is rolled back, so gaps
            // can appear. No index is created on Name or NormalizedName, so the database accepts
            // duplicate or null names. The datetime columns accept dates only from 1753 onward, so
            // writing DateTime.MinValue (year 1) to RFACT, QCREA or ZALLELIO fails with an
            // overflow.
            migrationBuilder.CreateTable(
                name: "ApplicationRole",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(type: "varchar(256)", nullable: true),
                    NormalizedName = table.Column<string>(type: "varchar(256)", nullable: true),
                    ConcurrencyStamp = table.Column<string>(type: "varchar(64)", nullable: true),
                    RFACT = table.Column<DateTime>(type: "datetime", nullable: false),
                    RBASE = table.Column<int>(type: "int", nullable: false),
                    QCREA = table.Column<DateTime>(type: "datetime", nullable: false),
                    QPART = table.Column<string>(type: "varchar(64)", nullable: false),
                    ZALLELIO = table.Column<DateTime>(type: "datetime", nullable: false),
                    QBASE = table.Column<int>(type: "int", nullable: false),
                    QIO = table.Column<string>(type: "varchar(4)", nullable: false),
                    QSTAT = table.Column<int>(type: "int", nullable: false),
                    QVERS = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone. Under SQL Server's default it is also the clustered
                    // index, so rows are stored in Id order.
                    table.PrimaryKey("PK_ApplicationRole", x => x.Id);
                });

            // Id is an identity column with seed 1 and increment 1, the same as in
            // ApplicationRole, but the two sequences are independent, so a user and a role can
            // share a number. EmailAdress (varchar(64), required) and Email (varchar(256),
            // nullable) are separate columns, and nothing here keeps them equal. A value longer
            // than 64 characters fits Email but is rejected for EmailAdress. LockoutEnd is the
            // only datetimeoffset column and keeps the offset. The datetime columns store no
            // offset and are rounded to about 3 milliseconds. These varchar columns are
            // non-Unicode, unlike the nvarchar columns of EintraegeBase.
            migrationBuilder.CreateTable(
                name: "ApplicationUsers",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    EmailAdress = table.Column<string>(type: "varchar(64)", nullable: false),
                    DisplayName = table.Column<string>(type: "varchar(256)", nullable: false),
                    AdsPath = table.Column<string>(type: "varchar(128)", nullable: false),
                    RoleID = table.Column<long>(type: "bigint", nullable: false),
                    UserName = table.Column<string>(type: "varchar(256)", nullable: true),
                    NormalizedUserName = table.Column<string>(type: "varchar(256)", nullable: true),
                    Email = table.Column<string>(type: "varchar(256)", nullable: true),
                    NormalizedEmail = table.Column<string>(type: "varchar(256)", nullable: true),
                    EmailConfirmed = table.Column<bool>(type: "bit", nullable: false),
                    PasswordHash = table.Column<string>(type: "varchar(256)", nullable: true),
                    PhoneNumber = table.Column<string>(type: "varchar(20)", nullable: true),
                    PhoneNumberConfirmed = table.Column<bool>(type: "bit", nullable: false),
                    TwoFactorEnabled = table.Column<bool>(type: "bit", nullable: false),
                    LockoutEnd = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true),
                    LockoutEnabled = table.Column<bool>(type: "bit", nullable: false),
                    AccessFailedCount = table.Column<int>(type: "int", nullable: false),
                    RFACT = table.Column<DateTime>(type: "datetime", nullable: false),
                    RBASE = table.Column<int>(type: "int", nullable: false),
                    QCREA = table.Column<DateTime>(type: "datetime", nullable: false),
                    QPART = table.Column<string>(type: "varchar(64)", nullable: false),
                    ZALLELIO = table.Column<DateTime>(type: "datetime", nullable: false),
                    QBASE = table.Column<int>(type: "int", nullable: false),
                    QIO = table.Column<string>(type: "varchar(4)", nullable: false),
                    QSTAT = table.Column<int>(type: "int", nullable: false),
                    QVERS = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Only the primary key is declared. RoleID gets no foreign key and no index in
                    // this migration, so the database accepts a RoleID that matches no
                    // ApplicationRole.Id, including 0. A lookup of users by role scans the table.
                    table.PrimaryKey("PK_ApplicationUsers", x => x.Id);
                });

            // Nearly every column is NOT NULL, so an insert must provide a value for each, even
            // for dates and text not yet known. The nvarchar columns keep their declared length,
            // so a BundeslandCode or any StatusCode column longer than one character is rejected.
            // The four coordinate columns are decimal(18,8) and keep up to eight decimal places.
            migrationBuilder.CreateTable(
                name: "EintraegeBase",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    ParentEntryID = table.Column<long>(type: "bigint", nullable: true),
                    TeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: true),
                    Datum = table.Column<DateTime>(type: "datetime", nullable: false),
                    Nummer = table.Column<int>(type: "int", nullable: false),
                    Turnus = table.Column<int>(type: "int", nullable: false),
                    Eintragsart = table.Column<int>(type: "int", nullable: false),
                    StatusTrigger = table.Column<int>(type: "int", nullable: false),
                    AlteZeile = table.Column<int>(type: "int", nullable: false),
                    AnzahlPromis = table.Column<int>(type: "int", nullable: false),
                    AutosCodeDesKlassenortes = table.Column<string>(type: "nvarchar(30)", nullable: false),
                    BehandlungDer_WB = table.Column<int>(type: "int", nullable: false),
                    Bemerkung = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    Bezirk = table.Column<int>(type: "int", nullable: false),
                    BeznameGemaessStatAmt = table.Column<string>(type: "nvarchar(40)", nullable: false),
                    Block = table.Column<int>(type: "int", nullable: false),
                    BundeslandCode = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    Datumletzteaenderung = table.Column<DateTime>(type: "datetime", nullable: false),
                    UserCodeProtokollierenderMA = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    GeoD = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    GeoG = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    Gewicht = table.Column<int>(type: "int", nullable: false),
                    GewichtungGemWAufGanzeZahl = table.Column<int>(type: "int", nullable: false),
                    HoechsteZeile_lfdNrEinesOrtesInElstatInDemGleichenManteldatenstand = table.Column<int>(type: "int", nullable: false),
                    Bonart = table.Column<int>(type: "int", nullable: false),
                    NachkommastellenDerZahlenInSpalteLaengengradBalkenWgs84 = table.Column<int>(type: "int", nullable: false),
                    NachkommastellenDerZahlenInSpalteBreitengradBalkenWgs84 = table.Column<int>(type: "int", nullable: false),
                    Klassebinnenland = table.Column<int>(type: "int", nullable: false),
                    Klassebinnenandere = table.Column<int>(type: "int", nullable: false),
                    Klasseausland = table.Column<int>(type: "int", nullable: false),
                    Klasselumeldung = table.Column<int>(type: "int", nullable: false),
                    KlasseumgemWZuS = table.Column<int>(type: "int", nullable: false),
                    KoordVollstaendigManuell = table.Column<int>(type: "int", nullable: false),
                    BearbeitungsstatusCode = table.Column<int>(type: "int", nullable: false),
                    LetzteReinholungAmWohnung = table.Column<DateTime>(type: "datetime", nullable: false),
                    LetzteResultatfuehrendeAenderunganOrtDesGebaeudesIncl_Aufuebung = table.Column<DateTime>(type: "datetime", nullable: false),
                    NachkommastellenLaengengradFallsZwar = table.Column<int>(type: "int", nullable: false),
                    NachkommastellenBreitengradFallszwar = table.Column<int>(type: "int", nullable: false),
                    LfdNrDesOrtesInElstatInDemGleichenManteldatenstand = table.Column<int>(type: "int", nullable: false),
                    LfdNrDerWohnungImGebaeude = table.Column<int>(type: "int", nullable: false),
                    ManteldatenstandGemAtomsw = table.Column<int>(type: "int", nullable: false),
                    MikrozensustabellenbezugGemP1_P2 = table.Column<int>(type: "int", nullable: false),
                    Nebennummer = table.Column<int>(type: "int", nullable: false),
                    NitMassgebInElstat = table.Column<int>(type: "int", nullable: false),
                    Nummer1 = table.Column<int>(type: "int", nullable: false),
                    Nummer2 = table.Column<int>(type: "int", nullable: false),
                    NummerDerWfdmVor2000 = table.Column<int>(type: "int", nullable: false),
                    OrtszusatzInDerKombikarte = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    Oertlichkeit = table.Column<string>(type: "nvarchar(40)", nullable: false),
                    PersonenGewichtung = table.Column<int>(type: "int", nullable: false),
                    PersonenNummern = table.Column<int>(type: "int", nullable: false),
                    PostleitzahlCode = table.Column<string>(type: "nvarchar(5)", nullable: false),
                    PotenzialteilnahmeVorlaeufigeZahl = table.Column<int>(type: "int", nullable: false),
                    PotenzialteilnehmervornameVorlaeufigerName = table.Column<string>(type: "nvarchar(30)", nullable: false),
                    Rbc_nrDesRestbauzirkels = table.Column<int>(type: "int", nullable: false),
                    SattelitenteilnahmeStatus = table.Column<int>(type: "int", nullable: false),
                    SchluesselDesMerkmalsB5 = table.Column<int>(type: "int", nullable: false),
                    SchluesselDesMerkmalsB9 = table.Column<int>(type: "int", nullable: false),
                    StatusCode = table.Column<int>(type: "int", nullable: false),
                    StatusCodeFRaEn = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    StatusCodeImWohnung = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    StatusCodeOrtDesKlassenortes = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    StatusInElstatImManteldatenstand = table.Column<string>(type: "nvarchar(1)", nullable: false),
                    StatusnummerDerWfdm = table.Column<int>(type: "int", nullable: false),
                    StichprobenlosM = table.Column<int>(type: "int", nullable: false),
                    StichprobenlosWgsAlt = table.Column<int>(type: "int", nullable: false),
                    Strassennr = table.Column<int>(type: "int", nullable: false),
                    StrassenschluesselDesKlassenortesGemAps = table.Column<string>(type: "nvarchar(5)", nullable: false),
                    Strassenverzeichnisnr = table.Column<int>(type: "int", nullable: false),
                    StufeOrtsgroesseZwischenstandWfdm = table.Column<int>(type: "int", nullable: false),
                    StufeOrtsgroesseKreis = table.Column<int>(type: "int", nullable: false),
                    StufeOrtsgroesseRegierungsbezirk = table.Column<int>(type: "int", nullable: false),
                    StufeOrtsgroesseLand = table.Column<int>(type: "int", nullable: false),
                    TeilnehmerInWbLevel2 = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeTeilgewicht = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeObjektbereich = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeObjektbereichInklUeberspringer = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeTeilnahmenummerP1 = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeBesondChiffr_BeiWTKR = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeGrundDerNichtteilnahme = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeLfdNrDerWohnungInnerhalbDerObanwo = table.Column<int>(type: "int", nullable: false),
                    Telefonvorwahl = table.Column<int>(type: "int", nullable: false),
                    TelefonvorwahlBerlin = table.Column<int>(type: "int", nullable: false),
                    TerrainNummer = table.Column<int>(type: "int", nullable: false),
                    TerrainnummerInElstat = table.Column<int>(type: "int", nullable: false),
                    TerrainnummerInDerKombikarte = table.Column<int>(type: "int", nullable: false),
                    TerrainnummerInDenekelkategorienlisten = table.Column<int>(type: "int", nullable: false),
                    BruttoflaecheDerWl = table.Column<int>(type: "int", nullable: false),
                    BruttoflaecheDerWlGerundet = table.Column<int>(type: "int", nullable: false),
                    Ueberspringer = table.Column<int>(type: "int", nullable: false),
                    Ueberspringerverfahren = table.Column<int>(type: "int", nullable: false),
                    Ueberspringnummer = table.Column<int>(type: "int", nullable: false),
                    Umschluessler_LfdNrDerWfdmNachLetztemLaufDesBasiselstat = table.Column<int>(type: "int", nullable: false),
                    ZeitDesInterviews = table.Column<DateTime>(type: "datetime", nullable: false),
                    ZeitDesInterviewsMit2Stellen = table.Column<int>(type: "int", nullable: false),
                    ZeitMaskenabschlusses = table.Column<DateTime>(type: "datetime", nullable: false),
                    ZeitMaskenabschlussesZeitHundertste = table.Column<DateTime>(type: "datetime", nullable: false),
                    Zhh_KennzFuerGewerblAgenturundZuschaltung = table.Column<int>(type: "int", nullable: false),
                    Zusatznummer = table.Column<int>(type: "int", nullable: false),
                    VorName_Pseudonym = table.Column<string>(type: "nvarchar(70)", nullable: false),
                    Zusatzinfo1 = table.Column<string>(type: "nvarchar(100)", nullable: false),
                    Zusatzinfo2 = table.Column<string>(type: "nvarchar(100)", nullable: false),
                    GeoLaengengradWgs84 = table.Column<decimal>(type: "decimal(18,8)", nullable: false),
                    GeoBreitengradWgs84 = table.Column<decimal>(type: "decimal(18,8)", nullable: false),
                    GeoBreitengradBogenGrad = table.Column<decimal>(type: "decimal(18,8)", nullable: false),
                    GeoLaengengradBogenGrad = table.Column<decimal>(type: "decimal(18,8)", nullable: false),
                    AdresseFreigegebenAm = table.Column<DateTime>(type: "datetime", nullable: false),
                    AdresseFreigegebenAmInklZeit = table.Column<DateTime>(type: "datetime", nullable: false),
                    Erhebungsjahr = table.Column<int>(type: "int", nullable: false),
                    AdresseAne = table.Column<string>(type: "nvarchar(100)", nullable: false),
                    AdresseBahnh = table.Column<string>(type: "nvarchar(100)", nullable: false),
                    AdresseExtension = table.Column<int>(type: "int", nullable: false),
                    KopieAsuEspdreiecksklammerMetaneuProjLetzterZustandVors2021 = table.Column<int>(type: "int", nullable: false),
                    KopieAsuEspdreiecksklammerMetaneuProjLetzterZustandVorPrioplanung2024 = table.Column<int>(type: "int", nullable: false),
                    Idobjekt = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    IstUgk = table.Column<int>(type: "int", nullable: false),
                    JahrDesUmzuges = table.Column<int>(type: "int", nullable: false),
                    JahrDerFertigstellungGemaessEirekonstruiert = table.Column<int>(type: "int", nullable: false),
                    JahrDerFertigstellungGemaessEigenpruefung = table.Column<int>(type: "int", nullable: false),
                    KlassengesamtanzDerGeschlNutzungen = table.Column<int>(type: "int", nullable: false),
                    KlassengesamtanzDerWohnungen = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Unlike Id in the two tables above, ID carries no identity annotation, so the
                    // database generates no value. Every insert must supply ID, and inserting an
                    // ID already present is rejected as a primary key violation. A value of 0 is
                    // accepted like any other, but only once.
                    table.PrimaryKey("PK_EintraegeBase", x => x.ID);
                    // ParentEntryID is nullable, so an entry without a parent stores NULL and the
                    // constraint is not checked for it. A non-null value must match an existing ID
                    // in the principal table named here, "EntryBase" in schema "ZALLELIO", which this
                    // migration does not create. That table must already exist when Up runs, or
                    // creating the constraint fails. No onDelete is given, so deleting a
                    // referenced parent row is refused while children point to it.
                    table.ForeignKey(
                        name: "FK_EintraegeBase_EntryBase_ParentEntryID",
                        column: x => x.ParentEntryID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO");
                    // TeilnahmeverlaufID is nullable, so rows holding NULL skip this check. A
                    // non-null value must match an ID in Teilnahmeverlauf in schema QBASE, and
                    // that table must exist before Up runs. Cascade means that deleting a
                    // Teilnahmeverlauf row deletes every EintraegeBase row that refers to it, with
                    // no error. This differs from the ParentEntryID constraint above, which
                    // refuses the delete. For example, removing the Teilnahmeverlauf row with ID 7
                    // also removes all entries whose TeilnahmeverlaufID is 7, whatever their
                    // ParentEntryID.
                    table.ForeignKey(
                        name: "FK_EintraegeBase_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Down reverses Up but cannot restore data: dropping a table deletes its rows. The
            // drop order works because no table created here is referenced by a foreign key from
            // another of these three. ApplicationUsers.RoleID has no constraint, so
            // ApplicationRole can be dropped first.
            migrationBuilder.DropTable(
                name: "ApplicationRole");

            // Dropping ApplicationUsers removes its identity column, and the identity sequence
            // starts again at 1 if Up recreates the table.
            migrationBuilder.DropTable(
                name: "ApplicationUsers");

            // Dropping EintraegeBase also drops its two foreign keys. EntryBase in ZALLELIO and
            // Teilnahmeverlauf in QBASE are not touched, because this migration did not create
            // them.
            migrationBuilder.DropTable(
                name: "EintraegeBase");
        }
    }
}
