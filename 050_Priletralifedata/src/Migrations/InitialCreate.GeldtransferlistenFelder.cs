/*
 * Creates, as one EF Core migration step, a table of field rows where each row belongs to one
 * GeldtransferlistenProfile row through ProfilID. Up defines an integer key, the profile
 * reference, Kontonummer and twenty-one integer Spalte columns, and adds the key and foreign key
 * in the same CreateTable call.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Spalte1 and Spalte2 accept NULL, but Spalte3 through Spalte21 are required, so every
            // insert must supply those nineteen values. Kontonummer is a double in the model and
            // is stored as a SQL float.
            migrationBuilder.CreateTable(
                name: "GeldtransferlistenFelder",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    ProfilID = table.Column<int>(type: "int", nullable: false),
                    Kontonummer = table.Column<double>(type: "float", nullable: false),
                    Spalte1 = table.Column<int>(type: "int", nullable: true),
                    Spalte2 = table.Column<int>(type: "int", nullable: true),
                    Spalte3 = table.Column<int>(type: "int", nullable: false),
                    Spalte4 = table.Column<int>(type: "int", nullable: false),
                    Spalte5 = table.Column<int>(type: "int", nullable: false),
                    Spalte6 = table.Column<int>(type: "int", nullable: false),
                    Spalte7 = table.Column<int>(type: "int", nullable: false),
                    Spalte8 = table.Column<int>(type: "int", nullable: false),
                    Spalte9 = table.Column<int>(type: "int", nullable: false),
                    Spalte10 = table.Column<int>(type: "int", nullable: false),
                    Spalte11 = table.Column<int>(type: "int", nullable: false),
                    Spalte12 = table.Column<int>(type: "int", nullable: false),
                    Spalte13 = table.Column<int>(type: "int", nullable: false),
                    Spalte14 = table.Column<int>(type: "int", nullable: false),
                    Spalte15 = table.Column<int>(type: "int", nullable: false),
                    Spalte16 = table.Column<int>(type: "int", nullable: false),
                    Spalte17 = table.Column<int>(type: "int", nullable: false),
                    Spalte18 = table.Column<int>(type: "int", nullable: false),
                    Spalte19 = table.Column<int>(type: "int", nullable: false),
                    Spalte20 = table.Column<int>(type: "int", nullable: false),
                    Spalte21 = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID alone identifies a row, so a repeated ID is rejected even when the rows
                    // have different ProfilID values.
                    table.PrimaryKey("PK_GeldtransferlistenFelder", x => x.ID);
                    // The GeldtransferlistenProfile table must already exist in the QCASH schema
                    // when this runs. Deleting a profile row also deletes every row here that
                    // points to it, and a ProfilID with no matching profile ID is refused.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenFelder_GeldtransferlistenProfile_ProfilID",
                        column: x => x.ProfilID,
                        principalTable: "GeldtransferlistenProfile",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
