/*
 * Builds the Angebote table in SQL Server through EF Core's migration builder when the migration
 * is applied. Up declares the columns with their SQL types and nullability, makes ID an identity
 * primary key, and links six nullable integer columns to ID in tables of the QBASE schema. Those
 * principal tables must already exist when this runs, or SQL Server rejects the foreign key
 * constraints and the table creation fails. Angebote itself is created without a schema argument,
 * so it lands in the connection's default schema, while every referenced table is addressed
 * explicitly in QBASE.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is an identity column with seed 1 and increment 1, so SQL Server numbers new rows
            // 1, 2, 3 and so on, and inserts must not supply it. Most columns are nullable, but
            // the bit columns BedingungenErfuellt, Registrierung, GpsPostPruefung,
            // PlvResponsibleRead, AnfordernSA, QMIGRATED, QLOCAL and QDELETED, plus the int
            // columns QSTATUS and QVERSION, are not nullable and have no default here, so every
            // insert must carry a value for them. QBASE is nvarchar(450) rather than
            // nvarchar(max), which keeps it within SQL Server's 900-byte index key limit so it can
            // be indexed. The Q*BY columns hold at most 50 characters, and longer values are
            // rejected on write.
            migrationBuilder.CreateTable(
                name: "Angebote",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AusschreibungenID = table.Column<int>(type: "int", nullable: true),
                    EinwohnerPopBeginn = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    EinwohnerPopEnde = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    MandantenID = table.Column<int>(type: "int", nullable: true),
                    MengeDistBeginn = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    MengeDistEnde = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ProdukteID = table.Column<int>(type: "int", nullable: true),
                    StandortID = table.Column<int>(type: "int", nullable: true),
                    Zustellhaeuser = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AngebotLaufzeit = table.Column<double>(type: "float", nullable: true),
                    AngebotStatus = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BedingungenErfuellt = table.Column<bool>(type: "bit", nullable: false),
                    BuendelZuAngebot = table.Column<bool>(type: "bit", nullable: true),
                    BuendelUrl = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BuendelNummer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BuendelErstelltAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DatumEinreichung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Eingabedatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GpsLatitude = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GpsLongitude = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GpsPostAdresse = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VersendetAmGpsPost = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GpsPostPrufungKommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VersendetAmGpsPostPruefKommentar = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Hauptgutschein5W = table.Column<double>(type: "float", nullable: true),
                    Hauptgutschein4W = table.Column<double>(type: "float", nullable: true),
                    Normal = table.Column<double>(type: "float", nullable: true),
                    Rabatt10Pro = table.Column<double>(type: "float", nullable: true),
                    Rabatt20Pro = table.Column<double>(type: "float", nullable: true),
                    Rabatt30Pro = table.Column<double>(type: "float", nullable: true),
                    Jahresrabatt = table.Column<double>(type: "float", nullable: true),
                    Inflation = table.Column<double>(type: "float", nullable: true),
                    Messewoche = table.Column<double>(type: "float", nullable: true),
                    Karenzmonate = table.Column<int>(type: "int", nullable: true),
                    Kommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Mhrwst = table.Column<double>(type: "float", nullable: true),
                    Rabatt = table.Column<double>(type: "float", nullable: true),
                    Nebenangebotdesc = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NebenangebotUrl = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NebenangebotPhysisch = table.Column<bool>(type: "bit", nullable: true),
                    NebenangebotOrt = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OldId = table.Column<int>(type: "int", nullable: true),
                    Gesamtumsatz = table.Column<double>(type: "float", nullable: true),
                    StandardPreis = table.Column<double>(type: "float", nullable: true),
                    Portoklasse1Stueck = table.Column<double>(type: "float", nullable: true),
                    Portoklasse2Stueck = table.Column<double>(type: "float", nullable: true),
                    Portoklasse3Stueck = table.Column<double>(type: "float", nullable: true),
                    Portoklasse4Stueck = table.Column<double>(type: "float", nullable: true),
                    Portoklasse1Umsatz = table.Column<double>(type: "float", nullable: true),
                    Portoklasse2Umsatz = table.Column<double>(type: "float", nullable: true),
                    Portoklasse3Umsatz = table.Column<double>(type: "float", nullable: true),
                    Portoklasse4Umsatz = table.Column<double>(type: "float", nullable: true),
                    POR50Umsatz = table.Column<double>(type: "float", nullable: true),
                    POA60Umsatz = table.Column<double>(type: "float", nullable: true),
                    Porto50Pro = table.Column<double>(type: "float", nullable: true),
                    Porto60Pro = table.Column<double>(type: "float", nullable: true),
                    Porto50Stueck = table.Column<int>(type: "int", nullable: true),
                    Porto60Stueck = table.Column<int>(type: "int", nullable: true),
                    PreisstabilitaetMonate = table.Column<double>(type: "float", nullable: true),
                    PreistabilitaetMonate = table.Column<int>(type: "int", nullable: true),
                    VersendetAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VersendetAmPruefkommentar = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VariableAuswertungWaehrend = table.Column<bool>(type: "bit", nullable: true),
                    VariableAuswertungNachher = table.Column<bool>(type: "bit", nullable: true),
                    Anschreiben = table.Column<bool>(type: "bit", nullable: true),
                    Nebenangebot = table.Column<bool>(type: "bit", nullable: true),
                    Registrierung = table.Column<bool>(type: "bit", nullable: false),
                    GpsPostPruefung = table.Column<bool>(type: "bit", nullable: false),
                    PlvResponsibleRead = table.Column<bool>(type: "bit", nullable: false),
                    AnfordernSA = table.Column<bool>(type: "bit", nullable: false),
                    TypIDOld = table.Column<int>(type: "int", nullable: true),
                    TypID = table.Column<int>(type: "int", nullable: true),
                    QMIGRATED = table.Column<bool>(type: "bit", nullable: false),
                    QSTATUS = table.Column<int>(type: "int", nullable: false),
                    QBASE = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    QVERSION = table.Column<int>(type: "int", nullable: false),
                    QHISTORY = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QRELEASE = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QLOCAL = table.Column<bool>(type: "bit", nullable: false),
                    QCREATEDBY = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QCREATEDAT = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QUPDATEDBY = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QUPDATEDAT = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QDELETED = table.Column<bool>(type: "bit", nullable: false),
                    QDELETEDBY = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QDELETEDAT = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ZuschlagNichtErhaltenGruendeId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key named PK_Angebote is on the identity column ID. Its
                    // uniqueness comes from the identity numbering, since ID is never supplied by
                    // callers.
                    table.PrimaryKey("PK_Angebote", x => x.ID);
                    // TypID refers to AuftraegeTypen.ID in QBASE. No onDelete is given, so EF's
                    // default of no action applies: deleting a type row that Angebote rows still
                    // reference fails with a constraint error. A NULL TypID is not checked against
                    // the principal table.
                    table.ForeignKey(
                        name: "FK_Angebote_AuftraegeTypen_TypID",
                        column: x => x.TypID,
                        principalTable: "AuftraegeTypen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // AusschreibungenID refers to Ausschreibungen.ID in QBASE with the default
                    // no-action delete rule. A referenced row cannot be deleted while an Angebot
                    // points to it, unless those Angebote are cleared or repointed first.
                    table.ForeignKey(
                        name: "FK_Angebote_Ausschreibungen_AusschreibungenID",
                        column: x => x.AusschreibungenID,
                        principalTable: "Ausschreibungen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // StandortID refers to FirmenAdressen.ID in QBASE with cascade delete.
                    // Deleting an address row also deletes every Angebote row whose StandortID
                    // equals that address ID. For example, removing address 12 removes all offers
                    // with StandortID 12.
                    table.ForeignKey(
                        name: "FK_Angebote_FirmenAdressen_StandortID",
                        column: x => x.StandortID,
                        principalTable: "FirmenAdressen",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // MandantenID refers to Mandanten.ID in QBASE, also with cascade delete.
                    // Deleting Mandant 7, for example, removes every Angebote row with MandantenID
                    // 7, together with all of their column data. Rows whose MandantenID is NULL
                    // are not affected.
                    table.ForeignKey(
                        name: "FK_Angebote_Mandanten_MandantenID",
                        column: x => x.MandantenID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // ProdukteID refers to Produkte.ID in QBASE with the default no-action rule. A
                    // product that is still referenced by an Angebot cannot be deleted.
                    table.ForeignKey(
                        name: "FK_Angebote_Produkte_ProdukteID",
                        column: x => x.ProdukteID,
                        principalTable: "Produkte",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // ZuschlagNichtErhaltenGruendeId refers to ZuschlagNichtErhaltenGruende.ID in
                    // QBASE with the default no-action rule. The column is nullable, so rows
                    // without a reason stay valid. A referenced reason row cannot be deleted while
                    // any Angebot still points to it.
                    table.ForeignKey(
                        name: "FK_Angebote_ZuschlagNichtErhaltenGruende_ZuschlagNichtErhaltenGruendeId",
                        column: x => x.ZuschlagNichtErhaltenGruendeId,
                        principalTable: "ZuschlagNichtErhaltenGruende",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
