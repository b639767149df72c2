/*
 * Builds the MySQL table AdressenBase when the InitialCreate migration is applied, using Entity
 * Framework Core's MigrationBuilder. The Up step declares every column, each with an explicit
 * MySQL store type, then adds a primary key and two foreign keys into lookup tables in the Common
 * schema. The table is tied to Common.Bundeslaender and Common.Laender, so those tables must exist
 * before this step runs. InitialCreate is a partial class, so its other parts may hold further
 * steps of the same migration.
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
            // Every column is declared nullable: false, so each insert must supply a value for all
            // of them, including the text columns and every ID column. Geocode uses
            // DECIMAL(65,30): 65 digits in total with 30 after the point, leaving at most 35
            // digits before it. Text columns are VARCHAR(255) and cap stored strings at 255
            // characters. The final annotation sets utf8mb4 as the character set for the whole
            // table.
            migrationBuilder.CreateTable(
                name: "AdressenBase",
                columns: table => new
                {
                    ID = table.Column<long>(type: "BIGINT(20)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                        .Annotation("MySql:ValueGeneratedOnAdd", true),
                    GUID = table.Column<Guid>(type: "binary(16)", nullable: false),
                    Aktiv = table.Column<bool>(type: "BIT(1)", nullable: false),
                    ImDP = table.Column<bool>(type: "BIT(1)", nullable: false),
                    Staging = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Hausnummer1 = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BundeslandID = table.Column<long>(type: "BIGINT(20)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IstUnbelegteWohnungImObjekt = table.Column<bool>(type: "BIT(1)", nullable: false),
                    StandortkontaktID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    StrasseID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    KatasterKarteEigeneID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    VorgaengerID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    ProtokolldateiID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    ZusatzFeldSepHilfe = table.Column<bool>(type: "BIT(1)", nullable: false),
                    ZusatzFeldSepErgebnis = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ZusatzFeldSepEvaluation = table.Column<bool>(type: "BIT(1)", nullable: false),
                    Isolierung = table.Column<sbyte>(type: "TINYINT(4)", nullable: false),
                    LandID = table.Column<long>(type: "BIGINT(20)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Beschaffenheit = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Pollenflug = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Bemerkung = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    historyID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    AdressuebersetzungID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    ZielgebietID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    ObjektVerwandtID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    ObjektVerwandtGUID = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    GeoreferenzPunktID = table.Column<long>(type: "BIGINT(20)", nullable: false),
                    GeocodeAnzeigeVariante = table.Column<sbyte>(type: "TINYINT(4)", nullable: false),
                    Geocode = table.Column<decimal>(type: "DECIMAL(65,30)", nullable: false),
                    HandkorrekturKatasterKarteWKT = table.Column<string>(type: "VARCHAR(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Aktualisiert = table.Column<bool>(type: "BIT(1)", nullable: false),
                    FamilieID = table.Column<long>(type: "BIGINT(20)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // ID is the key, and the ValueGeneratedOnAdd annotation makes MySQL assign it
                    // on insert. Inserts should therefore leave ID out and read the generated
                    // value back afterwards.
                    table.PrimaryKey("PK_AdressenBase", x => x.ID);
                    // Each row's BundeslandID must match an existing ID in Common.Bundeslaender, a
                    // table in another schema. No onDelete is given, so EF Core uses the NoAction
                    // default. Deleting a Bundesland row that any address still points to is
                    // rejected.
                    table.ForeignKey(
                        name: "FK_AdressenBase_Bundeslaender_BundeslandID",
                        column: x => x.BundeslandID,
                        principalTable: "Bundeslaender",
                        principalColumn: "ID",
                        principalSchema: "Common");
                    // Same rule for LandID against Common.Laender. These are the only two foreign
                    // keys on this table. Other reference-like columns such as StrasseID,
                    // FamilieID or VorgaengerID have no constraint here, so the database does not
                    // check that their values exist anywhere.
                    table.ForeignKey(
                        name: "FK_AdressenBase_Laender_LandID",
                        column: x => x.LandID,
                        principalTable: "Laender",
                        principalColumn: "ID",
                        principalSchema: "Common");
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
