/*
 * Adds to an Entity Framework Core migration's Up step a table whose rows each belong to one row
 * of FahrkostenlistenTn through a required foreign key.
 */
using Microsoft.EntityFrameworkCore;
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
            // Both columns are non-nullable ints, and ID carries no value-generation annotation,
            // so inserts must supply it.
            migrationBuilder.CreateTable(
                name: "FahrkostenlistenTnFehlzeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    FahrkostenlistenTnID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID alone is the key, so IDs must be unique across all parents.
                    table.PrimaryKey("PK_FahrkostenlistenTnFehlzeiten", x => x.ID);
                    // The parent table sits in the QCASH schema; deleting a parent row removes its
                    // rows here, while changing a referenced parent ID is not propagated.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTnFehlzeiten_FahrkostenlistenTn_FahrkostenlistenTnID",
                        column: x => x.FahrkostenlistenTnID,
                        principalTable: "FahrkostenlistenTn",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
