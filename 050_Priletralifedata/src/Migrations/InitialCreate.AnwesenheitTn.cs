/*
 * Creates the AnwesenheitTn table for the InitialCreate migration of QlDataContext, along with its
 * foreign keys and one index per foreign-key column, and Down removes it again. Up builds the
 * table with its constraints inline and then adds the indexes. Because the table refers to
 * Anwesenheitsschluessel, Teilnahmeverlauf, Termineintrag and Raum, those tables must already
 * exist when Up runs. The Migration attribute id ties this partial class to the other
 * InitialCreate parts and to the migrations history.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        #region Methods

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given here, so the table lands in the default schema, unlike the
            // ZALLELIO and QBASE principals below. String columns use a UTF-8, case-insensitive,
            // accent-sensitive collation. Datum has precision 0, so it is stored to whole seconds.
            // The two Zeitstempel columns have precision 3, so they keep milliseconds.
            migrationBuilder.CreateTable(
                name: "AnwesenheitTn",
                columns: table => new
                {
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    Datum = table.Column<DateTime>(type: "datetime2", precision: 0, nullable: false),
                    Herkunft = table.Column<byte>(type: "tinyint", nullable: false),
                    UserPunchIn = table.Column<string>(type: "nvarchar(max)", nullable: true, collation: "Latin1_General_100_CI_AS_SC_UTF8"),
                    TeilnehmerPunchInDatum = table.Column<DateTime>(type: "datetime2", precision: 0, nullable: true),
                    ReferenzObjekt = table.Column<string>(type: "nvarchar(max)", nullable: true, collation: "Latin1_General_100_CI_AS_SC_UTF8"),
                    AnwesenheitsschluesselID = table.Column<int>(type: "int", nullable: true),
                    AnwesenheitsschluesselSekundärID = table.Column<int>(type: "int", nullable: true),
                    PlanungsschluesselID = table.Column<int>(type: "int", nullable: true),
                    PlanungsschluesselSekundärID = table.Column<int>(type: "int", nullable: true),
                    RoomID = table.Column<int>(type: "int", nullable: true),
                    TermineintragID = table.Column<int>(type: "int", nullable: true),
                    UserID = table.Column<string>(type: "nvarchar(max)", nullable: true, collation: "Latin1_General_100_CI_AS_SC_UTF8"),
                    ZeitstempelExtern = table.Column<DateTime>(type: "datetime2", precision: 3, nullable: true),
                    ZeitstempelIntern = table.Column<DateTime>(type: "datetime2", precision: 3, nullable: true),
                    DatumInAbwesendZeitrechnung = table.Column<DateTime>(type: "datetime2", precision: 0, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows one row per Teilnahmeverlauf, second-precision
                    // Datum and Herkunft. For example, two inserts for TeilnahmeverlaufID 7 at
                    // 08:00:00.2 and 08:00:00.9 with the same Herkunft collide once Datum is
                    // rounded to seconds. Herkunft is tinyint, so its range is 0 to 255.
                    table.PrimaryKey("PK_AnwesenheitTn",
                        x => new { x.TeilnahmeverlaufID, x.Datum, x.Herkunft });
                    // No onDelete is given, so MigrationBuilder applies NoAction. Deleting an
                    // Anwesenheitsschluessel row that this column still references is rejected by
                    // the database.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Anwesenheitsschluessel_AnwesenheitsschluesselID",
                        column: x => x.AnwesenheitsschluesselID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // Refers to the same principal table and column as the previous key, under its
                    // own name. It also uses NoAction.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Anwesenheitsschluessel_AnwesenheitsschluesselSekundärID",
                        column: x => x.AnwesenheitsschluesselSekundärID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // The planning key also refers to Anwesenheitsschluessel, not to a separate
                    // table. Deletes are again blocked while it is referenced.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Anwesenheitsschluessel_PlanungsschluesselID",
                        column: x => x.PlanungsschluesselID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // This is the fourth of four references to Anwesenheitsschluessel.ID. A key
                    // row stays undeletable while any of the four columns points at it.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Anwesenheitsschluessel_PlanungsschluesselSekundärID",
                        column: x => x.PlanungsschluesselSekundärID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // Cascade means that deleting a QBASE.Teilnahmeverlauf row also deletes all
                    // attendance rows keyed to it. Since this column is part of the primary key,
                    // every row has a parent.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade deletes attendance rows whose TermineintragID matches the deleted
                    // entry. Rows with a null TermineintragID are not affected.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Termineintrag_TermineintragID",
                        column: x => x.TermineintragID,
                        principalTable: "Termineintrag",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The C# property RoomID maps to the Raum table. With the default NoAction, a
                    // room cannot be deleted while rows reference it.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTn_Raum_RoomID",
                        column: x => x.RoomID,
                        principalTable: "Raum",
                        principalColumn: "ID");
                });

            // Each foreign-key column gets its own single-column index. This serves joins and the
            // delete checks that the constraints above perform on the principal tables.
            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_AnwesenheitsschluesselID",
                table: "AnwesenheitTn",
                column: "AnwesenheitsschluesselID");

            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_AnwesenheitsschluesselSekundärID",
                table: "AnwesenheitTn",
                column: "AnwesenheitsschluesselSekundärID");

            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_PlanungsschluesselID",
                table: "AnwesenheitTn",
                column: "PlanungsschluesselID");

            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_PlanungsschluesselSekundärID",
                table: "AnwesenheitTn",
                column: "PlanungsschluesselSekundärID");

            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_RoomID",
                table: "AnwesenheitTn",
                column: "RoomID");

            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_TermineintragID",
                table: "AnwesenheitTn",
                column: "TermineintragID");

            // TeilnahmeverlaufID also leads the primary key, but it still gets this separate index
            // under its own name.
            migrationBuilder.CreateIndex(
                name: "IX_AnwesenheitTn_TeilnahmeverlaufID",
                table: "AnwesenheitTn",
                column: "TeilnahmeverlaufID");
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and foreign keys, along with all
            // attendance data. The referenced principal tables are left untouched.
            migrationBuilder.DropTable(
                name: "AnwesenheitTn");
        }

        #endregion
    }
}
