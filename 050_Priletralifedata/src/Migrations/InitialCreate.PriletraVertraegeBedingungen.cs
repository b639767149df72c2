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
            // This creates the table in the connection's default schema, while both referenced
            // tables live in the named schemas SELTANIA and VALDELOR. Those tables must already
            // exist with the referenced key columns when Up runs, or creating the foreign keys
            // fails. Every decimal column is non-nullable, and EF Core inserts 0 when the entity
            // leaves a value unset. So a missing rate or amount is stored as zero, not as null,
            // and readers cannot tell the two apart. Text and date columns are nullable, and none
            // of them has a default.
            migrationBuilder.CreateTable(
                name: "PriletraVerträgeBedingungen",
                columns: table => new
                {
                    BenennungUndBeschreibung = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BestimmungAmWerkverkauf = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungArt = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungAttribut1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungAttribut2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungAttribut3 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungAttribut4 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungAttribut5 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungDatumBis = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BestimmungDatumVon = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BestimmungExport = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungGrosshandel = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungHerstfenverixttribut1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungHerstfenverixttribut2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungHerstfenverixttribut3 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungHerstfenverixttribut4 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungHerstfenverixttribut5 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungImportverbot = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Bestimmungskilometerwerte = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungNutzungsart = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungReparaturdurchDealer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungSonderaktion = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungTestfahrzeug = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestimmungZeitraumVon = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BestimmungZeitraumBis = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Bilanzsumme = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Deckungskapital = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Eigenkapital = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    LaufzeitTage = table.Column<int>(type: "int", nullable: false),
                    MaxLeistungUnterXKm = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    MehrwertsteuerSatzSonderpreisverkauf = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    MehrwertsteuerSatzVermittlungsgeschäft = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    MehrwertsteuerSatzWarenverkauf = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    MehrwertsteuerSatzWerkverkauf = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    MehrwertsteuerSatzZubehörverkauf = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name3 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OPELBarAblösewert = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    OPELRappenabschlag = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    SachversicherungVollkasko = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    SachversicherungTeilkasko = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Serie = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Store = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Strasse = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Telefon = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TyreChips = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Variante = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Versicherungssumme = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    VkWaMwStSatzVollteil = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Xfahrleistung = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Zinssatz6MaxGrosser20 = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    Zinssatz6MaxKleiner20 = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    ZinssatzFestKleiner20 = table.Column<decimal>(type: "decimal(38,30)", nullable: false),
                    DatenbankID = table.Column<int>(type: "int", nullable: false),
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    VertragsNr = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VertragVersion = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key and is an identity column seeded at 1 with step 1, so the
                    // database assigns it on insert and the application must not supply it.
                    // Nothing here makes VertragsNr and VertragVersion unique together, so one
                    // contract version can have any number of condition rows.
                    table.PrimaryKey("PK_PriletraVerträgeBedingungen", x => x.ID);
                    // No onDelete is given here, so the action is NoAction. A row in
                    // SELTANIA.PriletraVerträgeDatenbanken cannot be deleted while condition rows
                    // still point at it. Those rows have to be removed or moved to another
                    // DatenbankID first. DatenbankID is non-nullable, so every condition row must
                    // name an existing database row when it is inserted.
                    table.ForeignKey(
                        name: "FK_PriletraVerträgeBedingungen_PriletraVerträgeDatenbanken_DatenbankID",
                        column: x => x.DatenbankID,
                        principalTable: "PriletraVerträgeDatenbanken",
                        principalColumn: "ID",
                        principalSchema: "SELTANIA");
                    // Deleting a row from VALDELOR.Verträge also deletes every condition row that
                    // carries its VertragsNr and Version pair. VertragsNr and VertragVersion are
                    // both nullable. If either one is null in a row, SQL Server does not check the
                    // composite key, so that row can exist without any matching contract version.
                    table.ForeignKey(
                        name: "FK_PriletraVerträgeBedingungen_Verträge_VertragsNr_VertragVersion",
                        columns: x => new { x.VertragsNr, x.VertragVersion },
                        principalTable: "Verträge",
                        principalColumns: new[] { "VertragsNr", "Version" },
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });

        }

    }
}
