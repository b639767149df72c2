/*
 * Creates the BausteineTn table, which links each entry to a required Teilnahmeverlauf row in the
 * QBASE schema and an optional Lehrplan row in the ZALLELIO schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "BausteineTn",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    LehrplanID = table.Column<int>(nullable: true),
                    TeilnahmeverlaufID = table.Column<int>(nullable: false),
                },
                constraints: table =>
                {
                    // The primary key is the non-null ID string of at most five characters, so a
                    // second row with the same ID is rejected.
                    table.PrimaryKey("PK_BausteineTn", x => x.ID);
                    // LehrplanID is nullable, so rows may lack a Lehrplan; with NoAction, deleting
                    // a Lehrplan still referenced here fails.
                    table.ForeignKey(
                        name: "FK_BausteineTn_Lehrpläne_LehrplanID",
                        column: x => x.LehrplanID,
                        principalTable: "Lehrpläne",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.NoAction);
                    // With Cascade, deleting a Teilnahmeverlauf row also deletes every BausteineTn
                    // row that points to it.
                    table.ForeignKey(
                        name: "FK_BausteineTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
