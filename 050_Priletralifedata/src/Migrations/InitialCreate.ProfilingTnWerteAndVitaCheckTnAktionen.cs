#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// All referenced tables in schema ZALLELIO must already exist when this runs, because each
        /// foreign key is created together with its table.
        /// </summary>
        private void BuildTable(MigrationBuilder migrationBuilder)
        {
            // No schema is passed, so this table lands in the default schema even though its
            // principal tables live in ZALLELIO. ID has no identity or default, so every insert
            // must supply the ID of an existing EntryBase row.
            migrationBuilder.CreateTable(
                name: "ProfilingTnWerte",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    TnFormularID = table.Column<int>(type: "int", nullable: false),
                    Kommentar = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IndikatorID = table.Column<long>(type: "bigint", nullable: false),
                    PunkteID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProfilingTnWerte", x => x.ID);
                    // Deleting an EntryBase row also deletes the row here with the same ID, so no
                    // value outlives its base entry.
                    table.ForeignKey(
                        name: "FK_ProfilingTnWerte_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a form removes all of its values.
                    table.ForeignKey(
                        name: "FK_ProfilingTnWerte_ProfilingTnFormulare_TnFormularID",
                        column: x => x.TnFormularID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingTnFormulare",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Removing an indicator also removes every value recorded for it.
                    table.ForeignKey(
                        name: "FK_ProfilingTnWerte_ProfilingVorlagenIndikatoren_IndikatorID",
                        column: x => x.IndikatorID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingVorlagenIndikatoren",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the default NoAction applies. A
                    // ProfilingVorlagenPunkte row that is still referenced here cannot be deleted,
                    // and a null PunkteID references nothing.
                    table.ForeignKey(
                        name: "FK_ProfilingTnWerte_ProfilingVorlagenPunkte_PunkteID",
                        column: x => x.PunkteID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingVorlagenPunkte",
                        principalColumn: "ID");
                },
                comment: "Profiling-Tn-Werte, pflege durch TN beim Exit. ");

            // Built like ProfilingTnWerte, with an ID shared with EntryBase and no schema given.
            // Aktion is the only required text column, and Kuerzel and Titel are capped at 100 and
            // 200 characters.
            migrationBuilder.CreateTable(
                name: "VitaCheckTnAktionen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    VitaCheckTnKategorieID = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: true),
                    Kuerzel = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Aktion = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Titel = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    AktionText = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckTnAktionen", x => x.ID);
                    table.ForeignKey(
                        name: "FK_VitaCheckTnAktionen_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a category cascades to all of its actions.
                    table.ForeignKey(
                        name: "FK_VitaCheckTnAktionen_VitaCheckTnKategorien_VitaCheckTnKategorieID",
                        column: x => x.VitaCheckTnKategorieID,
                        principalSchema: "ZALLELIO",
                        principalTable: "VitaCheckTnKategorien",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Like PunkteID above, the nullable Status link uses the default NoAction, so
                    // a status row that is still referenced blocks its own deletion.
                    table.ForeignKey(
                        name: "FK_VitaCheckTnAktionen_VitaCheckVorlagenStatus_Status",
                        column: x => x.Status,
                        principalSchema: "ZALLELIO",
                        principalTable: "VitaCheckVorlagenStatus",
                        principalColumn: "ID");
                },
                comment: "VitaCheckTn-Aktionen. ");
        }
    }
}
