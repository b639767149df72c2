/*
 * Creates the FeinzieleAufgaben task table on SQL Server with an identity key, a cascading foreign
 * key to ZALLELIO.Feinziele and four non-unique indexes, and removes it again on rollback. Up runs
 * when the InitialCreate migration is applied and Down runs when it is reverted. Down only has to
 * drop the table, because the key, the foreign key and the indexes go with it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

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
            // The ID identity starts at 1 and rises by 1, so the first rows get 1, 2 and 3. The
            // string columns without a type take the provider's default string mapping, which is
            // nvarchar(max) on SQL Server, and they use the database's default collation. The
            // explicitly collated columns compare case-insensitively but accent-sensitively.
            // Limiting FAKT, FINT and ALGR_FK to 450 characters keeps each index key within 900
            // bytes, since every character takes 2 bytes.
            migrationBuilder.CreateTable(
                name: "FeinzieleAufgaben",
                columns: table => new
                {
                    ID = table.Column<Int32>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SortID = table.Column<Int32>(type: "int", nullable: false),
                    FeinzielID = table.Column<Int32>(type: "int", nullable: false),
                    LetzteAktion = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Erledigt = table.Column<Boolean>(type: "bit", nullable: false),
                    Stopped = table.Column<Boolean>(type: "bit", nullable: false),
                    FAKT = table.Column<String>(type: "nvarchar(450)", nullable: false, collation: "Modern_Spanish_CI_AS"),
                    FINT = table.Column<String>(type: "nvarchar(450)", nullable: false, collation: "Modern_Spanish_CI_AS"),
                    ALGR_FK = table.Column<String>(type: "nvarchar(450)", nullable: true, collation: "Modern_Spanish_CI_AS"),
                    UserName = table.Column<String>(type: "nvarchar(256)", maxLength: 256, nullable: false, collation: "Modern_Spanish_CI_AS"),
                    AUFZ = table.Column<String>(type: "nvarchar(450)", nullable: true, collation: "Modern_Spanish_CI_AS"),
                    StatusAufgabeID = table.Column<Int32>(type: "int", nullable: false),
                    ActionLink = table.Column<String>(type: "nvarchar(max)", nullable: true),
                    Expectation = table.Column<String>(nullable: true),
                    Result = table.Column<String>(nullable: true),
                    Consequence = table.Column<String>(nullable: true),
                    Zeitaufwand = table.Column<String>(nullable: true),
                    OfScheduleDuration = table.Column<Boolean>(type: "bit", nullable: false),
                    Activity = table.Column<String>(nullable: true),
                    Responsibility = table.Column<String>(nullable: true),
                    Roles = table.Column<String>(nullable: true)
                },
                constraints: table =>
                {
                    // The table has only one key, a single column, so every row is identified by
                    // its generated ID alone.
                    table.PrimaryKey("PK_FeinzieleAufgaben", x => x.ID);
                    // Deleting a row in ZALLELIO.Feinziele deletes all its tasks here; the principal
                    // table is in schema ZALLELIO, while this table is created without a schema and
                    // lands in the connection's default schema.
                    table.ForeignKey(
                        name: "FK_FeinzieleAufgaben_Feinziele_FeinzielID",
                        column: x => x.FeinzielID,
                        principalTable: "Feinziele",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });

            // The index is not unique, so many tasks can share a value. Rows whose ALGR_FK is NULL
            // are still stored in the index.
            migrationBuilder.CreateIndex(
                name: "IX_FeinzieleAufgaben_ALGR_FK",
                table: "FeinzieleAufgaben",
                column: "ALGR_FK");

            // FAKT is required, so every row has an entry in this index.
            migrationBuilder.CreateIndex(
                name: "IX_FeinzieleAufgaben_FAKT",
                table: "FeinzieleAufgaben",
                column: "FAKT");

            // The foreign key does not create this index. It lets the cascading delete, and any
            // lookup of one Feinziel's tasks, find the child rows without scanning the whole
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_FeinzieleAufgaben_FeinzielID",
                table: "FeinzieleAufgaben",
                column: "FeinzielID");

            // The index is non-unique like the others, so duplicate FINT values are accepted.
            migrationBuilder.CreateIndex(
                name: "IX_FeinzieleAufgaben_FINT",
                table: "FeinzieleAufgaben",
                column: "FINT");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every stored task, and reapplying Up does not bring
            // them back.
            migrationBuilder.DropTable(
                name: "FeinzieleAufgaben");
        }
    }
}
