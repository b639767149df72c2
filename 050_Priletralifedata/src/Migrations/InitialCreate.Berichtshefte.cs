/*
 * Creates the Berichtshefte table and drops it again when the migration is rolled back. The table
 * has an identity key, free-text and date columns, four required references to other tables and a
 * block of Q* audit columns. Up declares all columns first and the constraints after them, so
 * every key column exists before a constraint names it. Down removes only this table and leaves
 * the referenced tables in place.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is passed here, so the table lands in the default schema. Its principal
            // tables sit in ZALLELIO and QBASE, and each foreign key must name those schemas. The Q*
            // audit columns use datetime2(4), which keeps four fractional-second digits.
            migrationBuilder.CreateTable(
                name: "Berichtshefte",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Inhalt = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Woche = table.Column<int>(type: "int", nullable: true),
                    Jahr = table.Column<int>(type: "int", nullable: true),
                    Jobtitel = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BoKennnummer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Teilnahmeort = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Fachlehrer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Unterschriftsdatum = table.Column<DateOnly>(type: "date", nullable: true),
                    MitarbeiterID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    BerichtsheftTypID = table.Column<int>(type: "int", nullable: false),
                    LehrplanID = table.Column<int>(type: "int", nullable: false),
                    AusbildungID = table.Column<int>(type: "int", nullable: false),
                    ZALLELIO = table.Column<DateTime>(type: "datetime2(4)", nullable: false),
                    QLOCK = table.Column<DateTime>(type: "datetime2(4)", nullable: false),
                    QLUSER = table.Column<int>(type: "int", nullable: false),
                    QCUSER = table.Column<int>(type: "int", nullable: false),
                    QSPROC = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSUSER = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSCOMP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSTRCT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSCNT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSTAB = table.Column<DateTime>(type: "datetime2(4)", nullable: false)
                },
                constraints: table =>
                {
                    // ID is an identity column with seed 1 and step 1, so inserted rows get 1, 2,
                    // 3 and so on, and inserts do not supply it.
                    table.PrimaryKey("PK_Berichtshefte", x => x.ID);
                    // No onDelete is given here or in the next two keys, so EF Core's default
                    // NoAction applies: deleting a BerufsdatenAusbildungen row that AusbildungID
                    // still references fails. Because AusbildungID is non-nullable, each row must
                    // point to an existing principal.
                    table.ForeignKey(
                        name: "FK_Berichtshefte_BerufsdatenAusbildungen_AusbildungID",
                        column: x => x.AusbildungID,
                        principalSchema: "ZALLELIO",
                        principalTable: "BerufsdatenAusbildungen",
                        principalColumn: "ID");
                    // The same NoAction rule holds for Lehrpläne: a referenced row cannot be
                    // deleted while Berichtshefte rows point to it.
                    table.ForeignKey(
                        name: "FK_Berichtshefte_Lehrpläne_LehrplanID",
                        column: x => x.LehrplanID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Lehrpläne",
                        principalColumn: "ID");
                    // This principal is looked up in QBASE, not ZALLELIO, so creating this key
                    // succeeds only if MandantenMitarbeiter exists in that schema when Up runs.
                    table.ForeignKey(
                        name: "FK_Berichtshefte_MandantenMitarbeiter_MitarbeiterID",
                        column: x => x.MitarbeiterID,
                        principalSchema: "QBASE",
                        principalTable: "MandantenMitarbeiter",
                        principalColumn: "ID");
                    // Unlike the other three keys, this one cascades: deleting a Teilnahmeverlauf
                    // row also deletes every Berichtshefte row that references it.
                    table.ForeignKey(
                        name: "FK_Berichtshefte_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its four foreign keys. The principal tables stay,
            // but all rows stored in Berichtshefte are lost.
            migrationBuilder.DropTable(
                name: "Berichtshefte");
        }
    }
}
