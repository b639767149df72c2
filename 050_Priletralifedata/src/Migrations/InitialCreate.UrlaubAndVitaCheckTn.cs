/*
 * Builds two tables for QlDataContext, Urlaub and VitaCheckTn, whose rows depend on rows in other
 * tables through cascading foreign keys. Urlaub rows hang off a Teilnahmeverlauf row. Each
 * VitaCheckTn row shares its key with an EntryBase row and also references a Teilnahmeverlauf row
 * and a VitaCheckVorlagen row.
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
#pragma warning disable CA1861
        /// <summary>
        /// Creates both tables without a schema argument, so they land in the context's default
        /// schema while their principals live in QBASE and ZALLELIO; those principal tables must
        /// already exist when this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID carries no identity annotation, so inserts must supply its value; PersonID is an
            // int that holds a Teilnahmeverlauf ID rather than its own key.
            migrationBuilder.CreateTable(
                name: "Urlaub",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    Typ = table.Column<int>(type: "int", nullable: false),
                    Dauer = table.Column<int>(type: "int", nullable: false),
                    Info = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Urlaub", x => x.ID);
                    // Deleting a Teilnahmeverlauf row removes its Urlaub rows; deleting ID 7
                    // removes every Urlaub row whose PersonID is 7.
                    table.ForeignKey(
                        name: "FK_Urlaub_Teilnahmeverlauf_PersonID",
                        column: x => x.PersonID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });

            // Kommentar is non-nullable, so every row needs a string value, though an empty one is
            // accepted.
            migrationBuilder.CreateTable(
                name: "VitaCheckTn",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    VorlageID = table.Column<int>(type: "int", nullable: false),
                    Kommentar = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckTn", x => x.ID);
                    // ID is both primary key and foreign key, so each VitaCheckTn row needs an
                    // existing EntryBase row with the same ID, each EntryBase row has at most one,
                    // and deleting it deletes the VitaCheckTn row.
                    table.ForeignKey(
                        name: "FK_VitaCheckTn_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Teilnahmeverlauf row also removes the VitaCheckTn rows that
                    // reference it.
                    table.ForeignKey(
                        name: "FK_VitaCheckTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a VitaCheckVorlagen row removes every VitaCheckTn row whose
                    // VorlageID points at it.
                    table.ForeignKey(
                        name: "FK_VitaCheckTn_VitaCheckVorlagen_VorlageID",
                        column: x => x.VorlageID,
                        principalTable: "VitaCheckVorlagen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
#pragma warning restore CA1861
    }
}
