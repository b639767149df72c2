/*
 * Creates three tables (ProfilingTnErgebnisse2, ProfilingTnFormulare and
 * SozialanalyseTnProfileAntworten) in the Up step of the InitialCreate migration. In each table,
 * the bigint ID is both the primary key and a foreign key to EntryBase. So every row shares its
 * key with an EntryBase row and can only be inserted after that row exists. The other foreign keys
 * point at parent tables in ZALLELIO, all with cascade delete, so removing a parent row also
 * removes the dependent rows here. The three tables do not reference each other, so their creation
 * order among themselves does not matter.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given, so this table goes to the default schema while every parent is
            // looked up in ZALLELIO. Those parent tables must already exist when Up runs.
            migrationBuilder.CreateTable(
                name: "ProfilingTnErgebnisse2",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    KompetenzID = table.Column<int>(type: "int", nullable: false),
                    Auswertung = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    ProfilingTnID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // ID has no identity or default value, so each insert must supply it, and the
                    // foreign key below requires that value to already exist as an EntryBase ID.
                    table.PrimaryKey("PK_ProfilingTnErgebnisse2", x => x.ID);
                    // Cascade delete ties this row's lifetime to its EntryBase row: deleting the
                    // EntryBase row with the same ID deletes this row too.
                    table.ForeignKey(
                        name: "FK_ProfilingTnErgebnisse2_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // KompetenzID is an int, matching the int key it references, and deleting a
                    // Kompetenzen row deletes every row here that points at it.
                    table.ForeignKey(
                        name: "FK_ProfilingTnErgebnisse2_Kompetenzen_KompetenzID",
                        column: x => x.KompetenzID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Kompetenzen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ProfilingTn row removes all of its rows here; for example, a
                    // ProfilingTn with three rows in this table loses all three.
                    table.ForeignKey(
                        name: "FK_ProfilingTnErgebnisse2_ProfilingTn_ProfilingTnID",
                        column: x => x.ProfilingTnID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingTn",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // FormulareID is a plain nvarchar(500) with no foreign key, so the database checks
            // only its length (at most 500 characters), not whether it matches anything.
            migrationBuilder.CreateTable(
                name: "ProfilingTnFormulare",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    ProfilvorlageFormularID = table.Column<int>(type: "int", nullable: false),
                    FormulareID = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    ProfilTnID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProfilingTnFormulare", x => x.ID);
                    table.ForeignKey(
                        name: "FK_ProfilingTnFormulare_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The participant column is named ProfilTnID here but ProfilingTnID in the
                    // previous table, and any mapping or query must use each name as written.
                    table.ForeignKey(
                        name: "FK_ProfilingTnFormulare_ProfilingTn_ProfilTnID",
                        column: x => x.ProfilTnID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingTn",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This adds a third cascade source: deleting a ProfilingVorlagenFormulare row
                    // removes every row here that references it.
                    table.ForeignKey(
                        name: "FK_ProfilingTnFormulare_ProfilingVorlagenFormulare_ProfilvorlageFormularID",
                        column: x => x.ProfilvorlageFormularID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingVorlagenFormulare",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // AntwortAuspraegung (unbounded text) and AntwortInt are both nullable, and no check
            // constraint links them, so a row may hold a text answer, a number, both or neither.
            migrationBuilder.CreateTable(
                name: "SozialanalyseTnProfileAntworten",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    IndikatorID = table.Column<int>(type: "int", nullable: false),
                    AntwortAuspraegung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ProfilID = table.Column<long>(type: "bigint", nullable: false),
                    AntwortInt = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SozialanalyseTnProfileAntworten", x => x.ID);
                    // As in the two tables above, the primary key doubles as the EntryBase link,
                    // so an answer row exists only alongside an EntryBase row with the same ID.
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfileAntworten_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // ProfilID references SozialanalyseTnProfile, not ProfilingTn, and deleting
                    // such a profile removes all of its answer rows.
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfileAntworten_SozialanalyseTnProfile_ProfilID",
                        column: x => x.ProfilID,
                        principalSchema: "ZALLELIO",
                        principalTable: "SozialanalyseTnProfile",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an indicator removes every answer recorded for it, across all
                    // profiles.
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfileAntworten_SozialanalyseprofileIndikatoren_IndikatorID",
                        column: x => x.IndikatorID,
                        principalSchema: "ZALLELIO",
                        principalTable: "SozialanalyseprofileIndikatoren",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
