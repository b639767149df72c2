/*
 * Creates a join table that links filter fields to resource kinds as part of the initial
 * migration, with each link carrying a required Agg text value. Links are removed automatically
 * when either referenced row is deleted.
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
            // No table schema is given, so the table lands in the default schema, unlike its two
            // principal tables. Agg has no default value, so every insert must supply it.
            migrationBuilder.CreateTable(
                name: "FilterfelderRessourcenarten",
                columns: table => new
                {
                    FilterfeldID = table.Column<int>(type: "int", nullable: false),
                    RessourcenartID = table.Column<int>(type: "int", nullable: false),
                    Agg = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows one row per filter-field and resource-kind pair, so
                    // inserting the same pair twice fails.
                    table.PrimaryKey("PK_FilterfelderRessourcenarten", x => new { x.FilterfeldID, x.RessourcenartID });
                    // Deleting a row from FILTER.Filterfelder removes all of its link rows.
                    table.ForeignKey(
                        name: "FK_FilterfelderRessourcenarten_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a row from QBASE.Ressourcenarten likewise cascades here, so a link
                    // disappears when either side goes.
                    table.ForeignKey(
                        name: "FK_FilterfelderRessourcenarten_Ressourcenarten_RessourcenartID",
                        column: x => x.RessourcenartID,
                        principalTable: "Ressourcenarten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
