/*
 * Creates the Buchungsstapel table when this Entity Framework Core migration is applied, using
 * PostgreSQL column types such as uuid, date, text and timestamp without time zone. The Up method
 * makes a single CreateTable call that defines the columns, a primary key on ID and a cascading
 * foreign key from WirtschaftsjahrID to QCASH.Wirtschaftsjahre. The referenced table must exist
 * before this statement runs, or creating the foreign key fails.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Strings declared with nullable false become NOT NULL, so inserts must supply at
            // least an empty string for them. Only Qstatus and ImportReferenz are capped at 100
            // characters, and the PF1_ flag columns hold at most one character or NULL. DateTime
            // maps to timestamp without time zone, so no offset is stored and readers must agree
            // on the time zone. ID has no database default declared, so each insert must supply
            // the Guid itself.
            migrationBuilder.CreateTable(
                name: "Buchungsstapel",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uuid", nullable: false),
                    WirtschaftsjahrID = table.Column<Guid>(type: "uuid", nullable: false),
                    PromtUebergabedatum = table.Column<DateOnly>(type: "date", nullable: false),
                    Promt_Config = table.Column<Guid>(type: "uuid", nullable: true),
                    Angelegt = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    QUser = table.Column<string>(type: "text", nullable: false),
                    Qstatus = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    GeaendertQUser = table.Column<string>(type: "text", nullable: false),
                    GeaendertQUseroriginalvalue = table.Column<string>(type: "text", nullable: true),
                    Geaendert = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    Importiert = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    BanfID = table.Column<Guid>(type: "uuid", nullable: true),
                    KIOS_InterneBuchungsreferenz = table.Column<string>(type: "text", nullable: false),
                    ImportArtKD = table.Column<string>(type: "text", nullable: false),
                    ImportFremdkennung = table.Column<string>(type: "text", nullable: false),
                    ImportCTPFKennung = table.Column<string>(type: "text", nullable: false),
                    ImportArtMS = table.Column<string>(type: "text", nullable: false),
                    ImportBilanzID = table.Column<Guid>(type: "uuid", nullable: true),
                    ImportAnlagenID = table.Column<Guid>(type: "uuid", nullable: true),
                    ImportHauptbuchID = table.Column<Guid>(type: "uuid", nullable: true),
                    ImportBankkontenID = table.Column<Guid>(type: "uuid", nullable: true),
                    ImportReferenz = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    PF1_IstOPozEC = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    PF1_IstSBBBEC = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    PF1_IstMwStBetrag = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    PF1_IstBetriebId = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    PF1_IstAnlId = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    PF1_IstKPBETRAGId = table.Column<string>(type: "character varying(1)", maxLength: 1, nullable: true),
                    WurdeGeprueft = table.Column<bool>(type: "boolean", nullable: false),
                    OEChartIntegr_Erfassung = table.Column<bool>(type: "boolean", nullable: false),
                    OEChartIntegr_Importiert = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ID alone, so two batches may share every other value, including
                    // WirtschaftsjahrID.
                    table.PrimaryKey("PK_Buchungsstapel", x => x.ID);
                    // Cascade means deleting a Wirtschaftsjahre row also deletes all
                    // Buchungsstapel rows that reference it. No schema is given for Buchungsstapel
                    // itself, while the principal table is in QCASH. The other Guid columns such
                    // as BanfID and ImportBilanzID get no foreign key here, so the database does
                    // not check their values.
                    table.ForeignKey(
                        name: "FK_Buchungsstapel_Wirtschaftsjahre_WirtschaftsjahrID",
                        column: x => x.WirtschaftsjahrID,
                        principalSchema: "QCASH",
                        principalTable: "Wirtschaftsjahre",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
