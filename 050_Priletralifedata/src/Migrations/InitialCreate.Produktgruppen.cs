/*
 * Creates the QBASE.Produktgruppen table as part of the InitialCreate migration's Up step, with a
 * primary key on ID and required foreign keys to the AuftraegeTypen and Mandanten tables.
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
            // All three columns are non-nullable ints, and ID carries no identity annotation, so
            // inserts must supply its value.
            migrationBuilder.CreateTable(
                name: "Produktgruppen",
                schema: "QBASE",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    AuftragstypID = table.Column<int>(type: "int", nullable: false),
                    MandantenID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Produktgruppen", x => x.ID);
                    // No onDelete action is given, so deleting a referenced AuftraegeTypen row
                    // fails while any Produktgruppen row still points to it.
                    table.ForeignKey(
                        name: "FK_Produktgruppen_AuftraegeTypen_AuftragstypID",
                        column: x => x.AuftragstypID,
                        principalSchema: "QBASE",
                        principalTable: "AuftraegeTypen",
                        principalColumn: "ID");
                    // Mandanten must already exist in QBASE when this statement runs, and every
                    // row needs a matching Mandanten ID.
                    table.ForeignKey(
                        name: "FK_Produktgruppen_Mandanten_MandantenID",
                        column: x => x.MandantenID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID");
                });
        }
    }
}
