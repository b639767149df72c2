/*
 * Creates the SchuldatenAllgemein and SchuldatenBeruflich tables and drops them again on rollback.
 * Each row shares its ID with a row of ZALLELIO.SchuldatenBase and points through
 * SchuldatenTeilnehmerID at a Schuldaten row keyed by TeilnehmerID, so both principal tables must
 * exist before Up runs. Deleting a principal row deletes the matching rows here through cascade.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The three text columns are NOT NULL with a default value, so an insert that leaves
            // them out still succeeds. No maxLength is passed, so the length is set only in the
            // store type.
            migrationBuilder.CreateTable(
                name: "SchuldatenAllgemein",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    SchuldatenTeilnehmerID = table.Column<int>(type: "int", nullable: false),
                    Kontonummer = table.Column<int>(type: "int", nullable: false),
                    Verfuegungszweck = table.Column<string>(type: "nvarchar(200)", nullable: false, defaultValue: ""),
                    ErnaerungsText = table.Column<string>(type: "nvarchar(50)", nullable: false, defaultValue: ""),
                    MahnText = table.Column<string>(type: "nvarchar(200)", nullable: false, defaultValue: "")
                },
                constraints: table =>
                {
                    // ID is not generated here because it is also the foreign key below. Each row
                    // must reuse the ID of an existing SchuldatenBase row, which allows at most
                    // one Allgemein row per base row.
                    table.PrimaryKey("PK_SchuldatenAllgemein", x => x.ID);
                    table.ForeignKey(
                        name: "FK_SchuldatenAllgemein_SchuldatenBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "SchuldatenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The principal column is TeilnehmerID, not ID. No unique index is created, so
                    // several rows may share one participant.
                    table.ForeignKey(
                        name: "FK_SchuldatenAllgemein_Schuldaten_SchuldatenTeilnehmerID",
                        column: x => x.SchuldatenTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Schuldaten",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Uses the same key layout as SchuldatenAllgemein, but the text columns are nullable
            // and their maxLength matches their nvarchar size.
            migrationBuilder.CreateTable(
                name: "SchuldatenBeruflich",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    SchuldatenTeilnehmerID = table.Column<int>(type: "int", nullable: false),
                    Mitgliedsnummer = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ErnaerungsTextPrivat = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MahnTextPrivat = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchuldatenBeruflich", x => x.ID);
                    // As with SchuldatenAllgemein, the SchuldatenBase row must exist first, and
                    // removing it removes this row.
                    table.ForeignKey(
                        name: "FK_SchuldatenBeruflich_SchuldatenBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "SchuldatenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SchuldatenBeruflich_Schuldaten_SchuldatenTeilnehmerID",
                        column: x => x.SchuldatenTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Schuldaten",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops only these two tables; the principal tables in ZALLELIO stay in place.
            migrationBuilder.DropTable(
                name: "SchuldatenAllgemein");

            // Neither table references the other, so the order in which the two are dropped does
            // not matter.
            migrationBuilder.DropTable(
                name: "SchuldatenBeruflich");
        }
    }
}
