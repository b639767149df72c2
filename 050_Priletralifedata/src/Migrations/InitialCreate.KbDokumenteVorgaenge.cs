/*
 * Adds to the initial migration a many-to-many link table between VALDELOR.KbDokumente and
 * VALDELOR.Vorgänge. Up creates it with a composite key and two cascading foreign keys, and Down
 * drops it.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Both principal tables must already exist when this runs, since each foreign key
        /// references their ID column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-null ints, so every row names exactly one document and one
            // Vorgang.
            migrationBuilder.CreateTable(
                name: "KbDokumenteVorgänge",
                columns: table => new
                {
                    KbDokumentID = table.Column<int>(type: "int", nullable: false),
                    VorgangID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a document link to a given Vorgang at most once, so
                    // inserting the same pair twice fails.
                    table.PrimaryKey("PK_KbDokumenteVorgänge", x => new { x.KbDokumentID, x.VorgangID });
                    // Cascade deletes remove links when the document row in VALDELOR.KbDokumente is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_KbDokumenteVorgänge_KbDokumente_KbDokumentID",
                        column: x => x.KbDokumentID,
                        principalSchema: "VALDELOR",
                        principalTable: "KbDokumente",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The link table is created without a schema while both principals live in
                    // VALDELOR, so the names here must match those tables.
                    table.ForeignKey(
                        name: "FK_KbDokumenteVorgänge_Vorgänge_VorgangID",
                        column: x => x.VorgangID,
                        principalSchema: "VALDELOR",
                        principalTable: "Vorgänge",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every link row but leaves the documents and Vorgänge
            // themselves in place.
            migrationBuilder.DropTable(
                name: "KbDokumenteVorgänge");
        }
    }
}
