/*
 * Creates, in the migration's Up step, the FilterfelderMitgliedschaften link table, which pairs
 * filter fields with memberships and can attach an optional description to each pair.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed here, unlike the FILTER and QCLUB principal tables, so
            // EF places this table in the default schema.
            migrationBuilder.CreateTable(
                name: "FilterfelderMitgliedschaften",
                columns: table => new
                {
                    FilterfeldID = table.Column<int>(type: "int", nullable: false),
                    MitgliedschaftID = table.Column<int>(type: "int", nullable: false),
                    beschreibung = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets each filter field and membership pair appear only
                    // once, so inserting a duplicate pair fails.
                    table.PrimaryKey("PK_FilterfelderMitgliedschaften", x => new { x.FilterfeldID, x.MitgliedschaftID });
                    // Deleting a Filterfelder row cascades to its link rows, and
                    // FILTER.Filterfelder must already exist when this runs.
                    table.ForeignKey(
                        name: "FK_FilterfelderMitgliedschaften_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalSchema: "FILTER",
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a QCLUB.Mitgliedschaften row removes every link row that
                    // points to it.
                    table.ForeignKey(
                        name: "FK_FilterfelderMitgliedschaften_Mitgliedschaften_MitgliedschaftID",
                        column: x => x.MitgliedschaftID,
                        principalSchema: "QCLUB",
                        principalTable: "Mitgliedschaften",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
