/*
 * Creates two SQL Server tables in the default schema, since no schema is passed for either.
 * Feinziele is a shared-key extension of ZALLELIO.EntryBase that also links to a Kompetenzen row
 * and a Teilnahmeverlauf row. FilterfelderTn holds one typed filter value per row for a
 * Teilnahmeverlauf and, optionally, a person and a filter field. The EntryBase, Kompetenzen,
 * Teilnahmeverlauf, Filterfelder and PersonenBase tables must already exist when Up runs, because
 * the foreign keys point at them.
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
            // SbiWertAktuell is decimal(18,2), so SQL Server keeps two fractional digits and
            // rounds on storing, e.g. 12.345 becomes 12.35, while SbiWert is a float and keeps
            // binary precision.
            migrationBuilder.CreateTable(
                name: "Feinziele",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    KompetenzID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Sortorder = table.Column<int>(type: "int", nullable: true),
                    Zielabhaengigkeit = table.Column<int>(type: "int", nullable: true),
                    SperreFF = table.Column<bool>(type: "bit", nullable: true),
                    SbiWertAktuell = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    SbiWert = table.Column<double>(type: "float", nullable: true),
                    SbiDatum = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The key doubles as the link to ZALLELIO.EntryBase below, so each Feinziele row
                    // extends one EntryBase row and must be inserted with that row's ID; this is
                    // why ID has no identity, unlike FilterfelderTn.
                    table.PrimaryKey("PK_Feinziele", x => x.ID);
                    // Deleting an EntryBase row removes the Feinziele row sharing its ID.
                    table.ForeignKey(
                        name: "FK_Feinziele_EntryBase_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With NoAction, deleting a Kompetenzen row that any Feinziele row still
                    // references is rejected until those rows are removed or repointed.
                    table.ForeignKey(
                        name: "FK_Feinziele_Kompetenzen_KompetenzID",
                        column: x => x.KompetenzID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Kompetenzen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // Deleting a Teilnahmeverlauf row removes its Feinziele rows, but the NoAction
                    // key from FilterfelderTn below still blocks that delete while FilterfelderTn
                    // rows reference it.
                    table.ForeignKey(
                        name: "FK_Feinziele_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The nullable Wert columns give one slot per value type: text, bit, decimal, float
            // and datetime2; nothing here limits a row to a single filled slot.
            migrationBuilder.CreateTable(
                name: "FilterfelderTn",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: true),
                    FilterfeldID = table.Column<int>(type: "int", nullable: true),
                    WertText = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WertBool = table.Column<bool>(type: "bit", nullable: true),
                    WertDezimal = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    WertZahl = table.Column<double>(type: "float", nullable: true),
                    WertDatum = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Identity "1, 1" means seed 1 and step 1, so the first inserted row gets ID
                    // 1, the next 2, and callers never supply ID.
                    table.PrimaryKey("PK_FilterfelderTn", x => x.ID);
                    // FilterfeldID is nullable; deleting a Filterfelder row removes its values,
                    // and rows with a null FilterfeldID are untouched.
                    table.ForeignKey(
                        name: "FK_FilterfelderTn_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalSchema: "FILTER",
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // PersonID is nullable, and a PersonenBase row referenced here cannot be
                    // deleted while such rows exist.
                    table.ForeignKey(
                        name: "FK_FilterfelderTn_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // Unlike Feinziele, no cascade: FilterfelderTn rows for a Teilnahmeverlauf
                    // must be deleted before that Teilnahmeverlauf row can be.
                    table.ForeignKey(
                        name: "FK_FilterfelderTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
