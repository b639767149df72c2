/*
 * Adds an Entity Framework Core migration step that creates the AuftraegeKonfig table, whose
 * single int column AuftragID links each row to one row of QBASE.Auftraege.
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
            // create table 'AuftraegeKonfig' with key on 'AuftragID'
            migrationBuilder.CreateTable(
                name: "AuftraegeKonfig",
                columns: table => new
                {
                    AuftragID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // With the key column doubling as the foreign key, each Auftraege row can have
                    // at most one AuftraegeKonfig row.
                    table.PrimaryKey("PK_AuftraegeKonfig", x => x.AuftragID);
                    // Deleting an Auftraege row also deletes its AuftraegeKonfig row.
                    table.ForeignKey(
                        name: "FK_AuftraegeKonfig_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
