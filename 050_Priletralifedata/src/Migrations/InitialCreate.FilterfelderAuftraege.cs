/*
 * Creates a many-to-many link table between orders in QBASE.Auftraege and filter fields in
 * FILTER.Filterfelder when the migration is applied. Each row holds one order ID and one filter
 * field ID.
 */
#nullable disable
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
            // No schema argument is passed here, unlike the two referenced tables, so the table
            // lands in the default schema.
            migrationBuilder.CreateTable(
                name: "FilterfelderAufträge",
                columns: table => new
                {
                    AuftragID = table.Column<int>(type: "int", nullable: false),
                    FilterfeldID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each order and filter field pair only once, so
                    // inserting (5, 3) a second time fails.
                    table.PrimaryKey("PK_FilterfelderAufträge", x => new { x.AuftragID, x.FilterfeldID });
                    // Cascade means deleting order 5 also deletes every link row with AuftragID 5.
                    table.ForeignKey(
                        name: "FK_FilterfelderAufträge_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a filter field likewise removes its link rows, so no link ever
                    // points to a missing row.
                    table.ForeignKey(
                        name: "FK_FilterfelderAufträge_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
