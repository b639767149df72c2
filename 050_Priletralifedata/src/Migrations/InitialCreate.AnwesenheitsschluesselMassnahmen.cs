/*
 * Creates the AnwesenheitsschluesselMassnahmen table, whose rows tie an Anwesenheitsschluessel row
 * in ZALLELIO to an Auftraege row in QBASE through three foreign keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the link table only; the Anwesenheitsschluessel (ZALLELIO) and Auftraege (QBASE)
        /// tables must already exist, since the foreign keys below reference them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AnwesenheitsschluesselMassnahmen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    AnwesenheitsschluesselID = table.Column<long>(type: "bigint", nullable: true),
                    AuftragID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // ID has no identity setting here, so inserts must supply it; being also a
                    // foreign key, it must equal an existing Anwesenheitsschluessel ID.
                    table.PrimaryKey("PK_AnwesenheitsschluesselMassnahmen", x => x.ID);
                    // A null AnwesenheitsschluesselID skips this check, and with no onDelete
                    // given, deletes are not cascaded through this key.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMassnahmen_Anwesenheitsschluessel_AnwesenheitsschluesselID",
                        column: x => x.AnwesenheitsschluesselID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // Because ID is the primary key, each Anwesenheitsschluessel has at most one
                    // row here, and deleting it deletes that row.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMassnahmen_Anwesenheitsschluessel_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an Auftrag deletes every row pointing at it; rows with a null
                    // AuftragID are unaffected.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMassnahmen_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalSchema: "QBASE",
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
