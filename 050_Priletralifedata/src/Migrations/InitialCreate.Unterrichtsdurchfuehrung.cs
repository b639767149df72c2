/*
 * Creates, in the InitialCreate migration's Up step, the Unterrichtsdurchfuehrung table, which
 * holds one row per lesson session with its date, time figures, participant count, status and
 * comment. Optional foreign keys link each row to a lesson, a teacher, a participation history and
 * a lesson content entry in the ZALLELIO and QBASE schemas, so those tables must exist before
 * these constraints are created.
 */
using System;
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
            // No schema argument is passed, unlike the referenced tables. The link columns are
            // nullable except ID, so a session may lack a lesson, teacher, history or content. The
            // time columns are SQL float and required. Kommentar is the only nullable text column.
            migrationBuilder.CreateTable(
                name: "Unterrichtsdurchfuehrung",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    UnterrichtID = table.Column<int>(type: "int", nullable: true),
                    LehrkraftID = table.Column<int>(type: "int", nullable: true),
                    Datum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UNTERRICHTSZEIT = table.Column<double>(type: "float", nullable: false),
                    PAUSENZEIT = table.Column<double>(type: "float", nullable: false),
                    UEBERSTUNDEN = table.Column<double>(type: "float", nullable: false),
                    ANZAHLKURSTEILNEHMER = table.Column<int>(type: "int", nullable: false),
                    UnterricStunden = table.Column<double>(type: "float", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
                    Kommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UnterrichteInhaltID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is both primary key and foreign key to ZALLELIO.EntryBase, so each row
                    // shares its key with one base entry (table-per-type style) and is never
                    // generated here; the base entry must exist first.
                    table.PrimaryKey("PK_Unterrichtsdurchfuehrung", x => x.ID);
                    // Cascade means deleting the base entry also deletes its session row.
                    table.ForeignKey(
                        name: "FK_Unterrichtsdurchfuehrung_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With no onDelete given, the action is NoAction, so the database refuses to
                    // delete a person still referenced as a teacher here.
                    table.ForeignKey(
                        name: "FK_Unterrichtsdurchfuehrung_PersonenBase_LehrkraftID",
                        column: x => x.LehrkraftID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // Cascade removes every session that points at a deleted participation
                    // history, even though the column is optional.
                    table.ForeignKey(
                        name: "FK_Unterrichtsdurchfuehrung_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // NoAction, as for the teacher link: a content entry still referenced here
                    // cannot be deleted.
                    table.ForeignKey(
                        name: "FK_Unterrichtsdurchfuehrung_UnterrichteInhalte_UnterrichteInhaltID",
                        column: x => x.UnterrichteInhaltID,
                        principalSchema: "ZALLELIO",
                        principalTable: "UnterrichteInhalte",
                        principalColumn: "ID");
                    // NoAction as well: a lesson with recorded sessions cannot be deleted until
                    // those references are cleared.
                    table.ForeignKey(
                        name: "FK_Unterrichtsdurchfuehrung_Unterrichte_UnterrichtID",
                        column: x => x.UnterrichtID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Unterrichte",
                        principalColumn: "ID");
                });
        }
    }
}
