/*
 * Adds three tables that hang off tables in other schemas. Betriebe and
 * LehrpläneAusbildungsbausteine each reuse their primary key as a foreign key to one parent row,
 * which makes them one-to-one extensions of that row. FilterfelderKontakte links filter fields to
 * contacts many-to-many. Up creates the three tables and Down drops them again, leaving the
 * referenced parent tables untouched.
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
            // Referenced tables live in the QBASE, FILTER and ZALLELIO schemas and must already
            // exist, because these constraints are created alongside the tables.
            migrationBuilder.CreateTable(
                name: "Betriebe",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    BrancheID = table.Column<int>(type: "int", nullable: false),
                    Reserviert = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID has no identity annotation, so each row must be inserted with the ID of
                    // an existing Kontakte row rather than a generated value.
                    table.PrimaryKey("PK_Betriebe", x => x.ID);
                    // No onDelete is given, so the builder's default of NoAction applies: the
                    // database rejects deleting a Branche that any Betrieb still references.
                    table.ForeignKey(
                        name: "FK_Betriebe_Branchen_BrancheID",
                        column: x => x.BrancheID,
                        principalSchema: "QBASE",
                        principalTable: "Branchen",
                        principalColumn: "ID");
                    // Because ID is also the key, there is at most one Betrieb per contact, and
                    // the cascade removes that Betrieb when its contact is deleted.
                    table.ForeignKey(
                        name: "FK_Betriebe_Kontakte_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "FilterfelderKontakte",
                columns: table => new
                {
                    FilterfeldID = table.Column<int>(type: "int", nullable: false),
                    KontaktID = table.Column<int>(type: "int", nullable: false),
                    Reserviert = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each pairing of filter field and contact only once,
                    // so inserting the same pair twice fails.
                    table.PrimaryKey("PK_FilterfelderKontakte", x => new { x.FilterfeldID, x.KontaktID });
                    // Both links cascade, so deleting either a filter field or a contact silently
                    // removes its assignment rows.
                    table.ForeignKey(
                        name: "FK_FilterfelderKontakte_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalSchema: "FILTER",
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FilterfelderKontakte_Kontakte_KontaktID",
                        column: x => x.KontaktID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LehrpläneAusbildungsbausteine",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    Bemerkung = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Konzern = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    Indikator = table.Column<int>(type: "int", nullable: true),
                    AlternativerKontaktname = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true)
                },
                constraints: table =>
                {
                    // As with Betriebe, ID doubles as the key of the owning Lehrplan, so there is
                    // at most one row per Lehrplan, and the cascade below deletes it with that
                    // Lehrplan.
                    table.PrimaryKey("PK_LehrpläneAusbildungsbausteine", x => x.ID);
                    table.ForeignKey(
                        name: "FK_LehrpläneAusbildungsbausteine_Lehrpläne_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Lehrpläne",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // None of these three tables references another, so they can be dropped in any order,
            // and dropping each one also removes its own foreign keys.
            migrationBuilder.DropTable(
                name: "Betriebe");

            migrationBuilder.DropTable(
                name: "FilterfelderKontakte");

            migrationBuilder.DropTable(
                name: "LehrpläneAusbildungsbausteine");
        }
    }
}
