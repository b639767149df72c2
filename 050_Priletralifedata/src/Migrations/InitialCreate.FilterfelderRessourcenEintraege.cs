/*
 * Adds to the migration's Up step a table that stores one required text value per resource and per
 * filter-field/resource-type pair, linked to both parents. No schema is given here for the new
 * table, while both referenced tables are addressed in the FILTER and QBASE schemas.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
  /// <inheritdoc />
  protected override void Up( MigrationBuilder migrationBuilder )
  {
    migrationBuilder.CreateTable(
        name: "FilterfelderRessourcenEinträge",
        columns: table => new
        {
          RessourceID = table.Column<int>( type: "int", nullable: false ),
          RessourcenartEintragFilterfeldID = table.Column<int>( type: "int", nullable: false ),
          RessourcenartEintragRessourcenartID = table.Column<int>( type: "int", nullable: false ),
          Inhalt = table.Column<string>( type: "nvarchar(max)", nullable: false )
        },
        constraints: table =>
        {
          // The three-column key allows each resource at most one Inhalt value for a given filter
          // field within a given resource type.
          table.PrimaryKey( "PK_FilterfelderRessourcenEinträge", x => new
          {
            x.RessourceID,
            x.RessourcenartEintragFilterfeldID,
            x.RessourcenartEintragRessourcenartID
          } );
          // The two columns must together match an existing FilterfelderRessourcenarten row, and
          // deleting that row deletes its entries.
          table.ForeignKey(
                    name: "FK_FilterfelderRessourcenEinträge_FilterfelderRessourcenarten_RessourcenartEintragFilterfeldID_RessourcenartEintragRessourcenar~",
                    columns: x => new { x.RessourcenartEintragFilterfeldID, x.RessourcenartEintragRessourcenartID },
                    principalSchema: "FILTER",
                    principalTable: "FilterfelderRessourcenarten",
                    principalColumns: new[] { "FilterfeldID", "RessourcenartID" },
                    onDelete: ReferentialAction.Cascade );
          // Deleting a row in QBASE.Ressourcen also deletes all of that resource's entries here.
          table.ForeignKey(
                    name: "FK_FilterfelderRessourcenEinträge_Ressourcen_RessourceID",
                    column: x => x.RessourceID,
                    principalSchema: "QBASE",
                    principalTable: "Ressourcen",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade );
        } );
  }
}
