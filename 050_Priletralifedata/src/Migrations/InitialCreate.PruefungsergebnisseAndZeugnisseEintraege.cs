/*
 * Creates two tables, Pruefungsergebnisse and ZeugnisseEintraege, whose rows each share their ID
 * with a row in ZALLELIO.EntryBase and so act as typed extensions of that base row. Neither
 * CreateTable call passes a schema, so both land in the connection's default schema; "ZALLELIO" is
 * only stored as a table comment. In Pruefungsergebnisse, MasterLink defaults to NEWID(), a
 * 36-character GUID string that fits nvarchar(50), and Sonstiges is NOT NULL, so inserts must
 * supply it, even if only as an empty string.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every foreign key below points at a table in schema ZALLELIO or QBASE. Those tables
            // must already exist when this runs, or creating the constraints fails.
            migrationBuilder.CreateTable(
                name: "Pruefungsergebnisse",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    TeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: false),
                    ZeugnisID = table.Column<long>(type: "bigint", nullable: false),
                    FolioID = table.Column<int>(type: "int", nullable: false),
                    MasterLink = table.Column<string>(type: "nvarchar(50)", nullable: true, defaultValueSql: "NEWID()"),
                    Punkte = table.Column<double>(type: "float", nullable: false),
                    Note = table.Column<int>(type: "int", nullable: false),
                    NoteExtern = table.Column<int>(type: "int", nullable: false),
                    Sonstiges = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                comment: "ZALLELIO",
                constraints: table =>
                {
                    // ID carries no identity setting here, so inserts must supply it, and the
                    // foreign key below requires it to match an existing EntryBase row.
                    table.PrimaryKey("PK_Pruefungsergebnisse", x => x.ID);
                    // Cascade on delete removes the result together with its EntryBase row.
                    // NoAction on update means SQL Server refuses to change an EntryBase ID while
                    // a result still references it.
                    table.ForeignKey(
                        name: "FK_Pruefungsergebnisse_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                    // Deleting a Teilnahmeverlauf row in QBASE also deletes every result that
                    // points to it.
                    table.ForeignKey(
                        name: "FK_Pruefungsergebnisse_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                    // With NoAction on delete, a Zeugnis that still has results cannot be deleted,
                    // and the delete fails. Those results must be removed first, for example
                    // through EntryBase or Teilnahmeverlauf.
                    table.ForeignKey(
                        name: "FK_Pruefungsergebnisse_Zeugnisse_ZeugnisID",
                        column: x => x.ZeugnisID,
                        principalTable: "Zeugnisse",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.NoAction,
                        onUpdate: ReferentialAction.NoAction);
                });

            // Unlike Pruefungsergebnisse, MasterLink here has no database default and stays NULL
            // unless set. Note is a nullable float and NoteExtern a nullable string, so entries
            // may be stored without any grade.
            migrationBuilder.CreateTable(
                name: "ZeugnisseEintraege",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    FachID = table.Column<long>(type: "bigint", nullable: false),
                    ZeugnisID = table.Column<long>(type: "bigint", nullable: false),
                    MasterLink = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Note = table.Column<double>(type: "float", nullable: true),
                    NoteExtern = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                comment: "ZALLELIO",
                constraints: table =>
                {
                    // ID must again equal an existing EntryBase ID, as the next foreign key
                    // enforces.
                    table.PrimaryKey("PK_ZeugnisseEintraege", x => x.ID);
                    // Deleting the EntryBase row deletes the entry that extends it.
                    table.ForeignKey(
                        name: "FK_ZeugnisseEintraege_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                    // Deleting a subject row in ZeugnisseFaecher deletes every entry for that
                    // subject.
                    table.ForeignKey(
                        name: "FK_ZeugnisseEintraege_ZeugnisseFaecher_FachID",
                        column: x => x.FachID,
                        principalTable: "ZeugnisseFaecher",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                    // Unlike results, entries cascade with their Zeugnis. Deleting a Zeugnis
                    // therefore removes its entries but is blocked while it still has results.
                    table.ForeignKey(
                        name: "FK_ZeugnisseEintraege_Zeugnisse_ZeugnisID",
                        column: x => x.ZeugnisID,
                        principalTable: "Zeugnisse",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                });
        }
    }
}
