/*
 * Adds, within the InitialCreate migration's Up step, a table of ID pairs linking rows of
 * FILTER.Filterfelder to rows of ZALLELIO.Unterrichte, so either side can hold many links.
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
            // No schema is given for this table, unlike the FILTER and ZALLELIO schemas named for
            // both tables it references.
            migrationBuilder.CreateTable(
                name: "FilterfelderUnterrichte",
                columns: table => new
                {
                    FilterfeldID = table.Column<int>(type: "int", nullable: false),
                    UnterrichtID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each FilterfeldID and UnterrichtID pair appear only
                    // once.
                    table.PrimaryKey("PK_FilterfelderUnterrichte", x => new { x.FilterfeldID, x.UnterrichtID });
                    // With cascade, deleting a Filterfelder row also deletes its link rows here.
                    table.ForeignKey(
                        name: "FK_FilterfelderUnterrichte_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting an Unterrichte row removes its links, so no link row
                    // outlives either side.
                    table.ForeignKey(
                        name: "FK_FilterfelderUnterrichte_Unterrichte_UnterrichtID",
                        column: x => x.UnterrichtID,
                        principalTable: "Unterrichte",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
