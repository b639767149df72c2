/*
 * Holds the forward step of the InitialCreate migration for QlDataContext: Up builds one table in
 * schema VALDELOR with an identity key and eight foreign keys into QBASE, SELTANIA and VALDELOR.
 * The five non-nullable reference columns cascade deletes from their parent rows. The three
 * nullable ones keep the builder's default NoAction, so a parent row cannot be deleted while a row
 * here still points at it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]

    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the table of cases in schema VALDELOR. The referenced tables in QBASE, SELTANIA and
        /// VALDELOR must already exist, or the foreign keys fail when this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is an SQL Server identity with seed 1 and step 1, so the database assigns 1 to
            // the first inserted row, 2 to the next, and so on.
            migrationBuilder.CreateTable(
                name: "Vorgänge",
                schema: "VALDELOR",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    KundenadresseID = table.Column<int>(nullable: true),
                    KundeID = table.Column<int>(nullable: false),
                    ZuständigkeitID = table.Column<int>(nullable: false),
                    KundeAnsprechpartnerID = table.Column<int>(nullable: true),
                    PriletraDatenbankID = table.Column<int>(nullable: true),
                    KontaktartID = table.Column<int>(nullable: false),
                    StatusID = table.Column<int>(nullable: false),
                    StatuswechselgrundID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Later migrations that drop or change this key must refer to it by the name
                    // PK_Vorgänge.
                    table.PrimaryKey("PK_Vorgänge", x => x.ID);
                    // No onDelete is given, so NoAction applies: deleting an address row fails
                    // while a row here references it. A null KundenadresseID references nothing
                    // and is not checked.
                    table.ForeignKey(
                        name: "FK_Vorgänge_FirmenAdressen_KundenadresseID",
                        column: x => x.KundenadresseID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenAdressen",
                        principalColumn: "ID");
                    // With Cascade, deleting a FirmenBase row also deletes every row here whose
                    // KundeID matches it.
                    table.ForeignKey(
                        name: "FK_Vorgänge_FirmenBase_KundeID",
                        column: x => x.KundeID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With Cascade, deleting a MandantenMitarbeiter row also deletes every row
                    // assigned to it through ZuständigkeitID.
                    table.ForeignKey(
                        name: "FK_Vorgänge_MandantenMitarbeiter_ZuständigkeitID",
                        column: x => x.ZuständigkeitID,
                        principalSchema: "QBASE",
                        principalTable: "MandantenMitarbeiter",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This nullable contact-person reference uses NoAction, like the address key.
                    table.ForeignKey(
                        name: "FK_Vorgänge_PersonenBase_KundeAnsprechpartnerID",
                        column: x => x.KundeAnsprechpartnerID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // This is the only key into schema SELTANIA. It is nullable and uses NoAction.
                    table.ForeignKey(
                        name: "FK_Vorgänge_PriletraVerträgeDatenbanken_PriletraDatenbankID",
                        column: x => x.PriletraDatenbankID,
                        principalSchema: "SELTANIA",
                        principalTable: "PriletraVerträgeDatenbanken",
                        principalColumn: "ID");
                    // With Cascade, deleting a VorgängeKontaktarten row also deletes every row
                    // that uses that KontaktartID.
                    table.ForeignKey(
                        name: "FK_Vorgänge_VorgängeKontaktarten_KontaktartID",
                        column: x => x.KontaktartID,
                        principalSchema: "VALDELOR",
                        principalTable: "VorgängeKontaktarten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With Cascade, deleting a status row also deletes every row currently holding
                    // that StatusID.
                    table.ForeignKey(
                        name: "FK_Vorgänge_VorgängeStatus_StatusID",
                        column: x => x.StatusID,
                        principalSchema: "VALDELOR",
                        principalTable: "VorgängeStatus",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With Cascade, deleting a status-change reason also deletes every row that
                    // references it through StatuswechselgrundID.
                    table.ForeignKey(
                        name: "FK_Vorgänge_VorgängeStatuswechselGründe_StatuswechselgrundID",
                        column: x => x.StatuswechselgrundID,
                        principalSchema: "VALDELOR",
                        principalTable: "VorgängeStatuswechselGründe",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

    }
}
