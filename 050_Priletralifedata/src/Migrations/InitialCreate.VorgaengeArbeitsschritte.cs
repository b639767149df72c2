/*
 * Creates the table of work steps for processes as one EF Core migration step, and Down removes it
 * again. Each step row holds its order, an optional due date, completion and release flags with
 * their timestamps, free-text fields, and references to a status, a responsible staff member, an
 * optional feedback person and its parent process. The required references are fixed by foreign
 * keys, so those parent rows must exist before any step can be inserted.
 */
#nullable disable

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
            // No schema is passed, so this table lands in the database's default schema. Its
            // parents live in QBASE and VALDELOR.
            migrationBuilder.CreateTable(
                name: "VorgängeArbeitsschritte",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: false),
                    VorgangID = table.Column<int>(type: "int", nullable: false),
                    MandantID = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    StatusID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Reihenfolge = table.Column<int>(type: "int", nullable: false),
                    Termin = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FreitextArbeitspaket = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ErledigtAngefangen = table.Column<bool>(type: "bit", nullable: false),
                    ErledigtAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ZuständigkeitID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    FreigabeV = table.Column<bool>(type: "bit", nullable: false),
                    FreigabeAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FreigabeKommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FeedbackAP = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    FeedbackKommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StatusÄnderungZeitpunkt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StatusÄnderungPerson = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    IrgendeinFeedbackDa = table.Column<bool>(type: "bit", nullable: false),
                    BemerkungenIntern = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The string ID is the primary key. nvarchar(450) makes a key of at most 900
                    // bytes, which fits SQL Server's index key size limit where nvarchar(max)
                    // would not.
                    table.PrimaryKey("PK_VorgängeArbeitsschritte", x => x.ID);
                    // ZuständigkeitID is not nullable, so every step must point at an existing
                    // staff row. Because the delete cascades, deleting that staff row also deletes
                    // every step assigned to it.
                    table.ForeignKey(
                        name: "FK_VorgängeArbeitsschritte_MandantenMitarbeiter_ZuständigkeitID",
                        column: x => x.ZuständigkeitID,
                        principalSchema: "QBASE",
                        principalTable: "MandantenMitarbeiter",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // FeedbackAP is nullable, and a step with no feedback person simply leaves it
                    // null. No onDelete is passed, so the default NoAction applies: a person row
                    // cannot be deleted while any step still references it.
                    table.ForeignKey(
                        name: "FK_VorgängeArbeitsschritte_PersonenBase_FeedbackAP",
                        column: x => x.FeedbackAP,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // Deleting a status row cascades as well, which removes every step currently
                    // in that status, not just the status itself.
                    table.ForeignKey(
                        name: "FK_VorgängeArbeitsschritte_VorgängeArbeitsschritteStatus_StatusID",
                        column: x => x.StatusID,
                        principalSchema: "VALDELOR",
                        principalTable: "VorgängeArbeitsschritteStatus",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a process in VALDELOR.Vorgänge removes all of its steps with it.
                    table.ForeignKey(
                        name: "FK_VorgängeArbeitsschritte_Vorgänge_VorgangID",
                        column: x => x.VorgangID,
                        principalSchema: "VALDELOR",
                        principalTable: "Vorgänge",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table reverses Up completely and also removes its key and foreign-key
            // constraints. All stored step rows are lost, and the parent tables are left
            // untouched.
            migrationBuilder.DropTable(
                name: "VorgängeArbeitsschritte");
        }
    }
}
