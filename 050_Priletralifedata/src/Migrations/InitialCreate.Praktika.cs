/*
 * Creates the Praktika table in the default schema, which hangs off rows in ZALLELIO.EntryBase and
 * points into the QBASE contact and participation tables. The ID column is both the primary key
 * and the link to EntryBase, so each Praktika row extends exactly one EntryBase row.
 */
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
            // ID has no identity setting, so inserts must supply the value, which must match an
            // existing EntryBase.ID.
            migrationBuilder.CreateTable(
                name: "Praktika",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    StatusID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    BetriebID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BetriebAnsprechpartnerID = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Praktika", x => x.ID);
                    // Cascade means deleting an EntryBase row also deletes its Praktika row.
                    table.ForeignKey(
                        name: "FK_Praktika_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With no onDelete given, the default NoAction applies, so a referenced
                    // contact person or company cannot be deleted while a Praktika row points to
                    // it.
                    table.ForeignKey(
                        name: "FK_Praktika_KontakteAnsprechpartner_BetriebAnsprechpartnerID",
                        column: x => x.BetriebAnsprechpartnerID,
                        principalSchema: "QBASE",
                        principalTable: "KontakteAnsprechpartner",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_Praktika_Kontakte_BetriebID",
                        column: x => x.BetriebID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // Although TeilnahmeverlaufID is nullable, deleting the referenced
                    // Teilnahmeverlauf deletes the Praktika rows rather than setting the column to
                    // null.
                    table.ForeignKey(
                        name: "FK_Praktika_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
