/*
 * Creates, as part of the InitialCreate migration's Up step, five tables that each extend a row of
 * ZALLELIO.EintraegeBase by sharing its ID, plus a link table joining entries to categories. The
 * five extension tables follow one pattern: a bigint ID that is both primary key and cascading
 * foreign key, with type-specific columns alongside, so deleting a base entry also removes its
 * extension row. The link table has its own identity key and three foreign keys, to EintraegeBase,
 * EntryBase and EntryCategories, of which only the category key cascades. Because every table here
 * references tables in ZALLELIO, those principal tables must already exist when this step runs.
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
            // These tables are created without a schema argument, so they land in the default
            // schema while their principals live in ZALLELIO.
            migrationBuilder.CreateTable(
                name: "EintraegeAusbildungsdoku",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    KompetenzAdressat = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is both the primary key and the foreign key to ZALLELIO.EintraegeBase, so
                    // each row extends exactly one base entry and shares its ID. It is not an
                    // identity column, so the base row must be inserted first to supply the value.
                    table.PrimaryKey("PK_EintraegeAusbildungsdoku", x => x.ID);
                    // Cascade means deleting the EintraegeBase row also deletes this row, so code
                    // that removes a base entry does not have to delete the extension row first.
                    table.ForeignKey(
                        name: "FK_EintraegeAusbildungsdoku_EintraegeBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Fachkraft and SorgeberechtigterKontakt hold at most 100 characters and Notiz at most
            // 50, and all three may be null. Kind is a required int, so every row needs a value
            // for it, whereas Zustimmung may be left null.
            migrationBuilder.CreateTable(
                name: "EintraegeGespraechsnotizen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Fachkraft = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    SorgeberechtigterKontakt = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Notiz = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Kind = table.Column<int>(type: "int", nullable: false),
                    Zustimmung = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // This uses the same shared-key pattern as EintraegeAusbildungsdoku, so the ID
                    // has to be taken from an existing EintraegeBase row rather than generated
                    // here.
                    table.PrimaryKey("PK_EintraegeGespraechsnotizen", x => x.ID);
                    table.ForeignKey(
                        name: "FK_EintraegeGespraechsnotizen_EintraegeBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // EintraegeNotizen has no column besides ID, so a row carries no data of its own; its
            // existence is the only thing it adds to the base entry.
            migrationBuilder.CreateTable(
                name: "EintraegeNotizen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EintraegeNotizen", x => x.ID);
                    table.ForeignKey(
                        name: "FK_EintraegeNotizen_EintraegeBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Like EintraegeNotizen, this table has only the shared ID column, and deleting the
            // base row cascades here as well.
            migrationBuilder.CreateTable(
                name: "EintraegeSozpaedBetreuung",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EintraegeSozpaedBetreuung", x => x.ID);
                    table.ForeignKey(
                        name: "FK_EintraegeSozpaedBetreuung_EintraegeBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Kompetenzstufe is a nullable int, so a row can be inserted before any level is set.
            migrationBuilder.CreateTable(
                name: "EintraegeVerlaufsErfolgskontrolle",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Kompetenzstufe = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EintraegeVerlaufsErfolgskontrolle", x => x.ID);
                    table.ForeignKey(
                        name: "FK_EintraegeVerlaufsErfolgskontrolle_EintraegeBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The identity annotation makes SQL Server number IDs itself, starting at 1 and
            // stepping by 1, so inserts must not supply ID, unlike in the extension tables above.
            // EntryBaseID is int while EintraegeBaseID is bigint to match the bigint key it
            // references, and the two columns point at different tables.
            migrationBuilder.CreateTable(
                name: "EntryBaseCategoryLinks",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    EntryBaseID = table.Column<int>(type: "int", nullable: false),
                    EintraegeBaseID = table.Column<long>(type: "bigint", nullable: true),
                    CategoryID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EntryBaseCategoryLinks", x => x.ID);
                    // EintraegeBaseID is nullable and has no onDelete, so a link may have no base
                    // entry, and deleting an EintraegeBase row is refused while links still
                    // reference it, even though its extension rows would cascade.
                    table.ForeignKey(
                        name: "FK_EntryBaseCategoryLinks_EintraegeBase_EintraegeBaseID",
                        column: x => x.EintraegeBaseID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EintraegeBase",
                        principalColumn: "ID");
                    // EntryBaseID is a non-null int pointing at ZALLELIO.EntryBase, a table distinct
                    // from EintraegeBase. With no onDelete given, the action is NoAction, so
                    // deleting an EntryBase row that still has links fails until those links are
                    // removed.
                    table.ForeignKey(
                        name: "FK_EntryBaseCategoryLinks_EntryBase_EntryBaseID",
                        column: x => x.EntryBaseID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID");
                    // Deleting a category deletes every link row that references it, while rows
                    // whose CategoryID is null are left untouched.
                    table.ForeignKey(
                        name: "FK_EntryBaseCategoryLinks_EntryCategories_CategoryID",
                        column: x => x.CategoryID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryCategories",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
