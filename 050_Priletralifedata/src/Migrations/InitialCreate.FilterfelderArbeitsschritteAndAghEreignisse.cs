/*
 * Creates two tables when this migration is applied: a link table that pairs filter fields with
 * workflow steps, and a table of per-event billing entries. Each row in either table hangs off
 * existing rows in other schemas through cascading foreign keys, so deleting a parent row also
 * removes its rows here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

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
            // The referenced tables live in the FILTER and VALDELOR schemas and must already exist
            // when this runs, because they are not created here.
            migrationBuilder.CreateTable(
                name: "FilterfelderVorgängeArbeitsschritte",
                columns: table => new
                {
                    FilterfeldID = table.Column<int>(type: "int", nullable: false),
                    ArbeitsschrittID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The two-column key allows each filter field and step pair only once, so
                    // inserting the same pair twice fails. Both columns are non-null and need no
                    // separate ID.
                    table.PrimaryKey("PK_FilterfelderVorgängeArbeitsschritte", x => new { x.FilterfeldID, x.ArbeitsschrittID });
                    // With cascade, deleting a filter field also deletes every link row that names
                    // it.
                    table.ForeignKey(
                        name: "FK_FilterfelderVorgängeArbeitsschritte_Filterfelder_FilterfeldID",
                        column: x => x.FilterfeldID,
                        principalTable: "Filterfelder",
                        principalColumn: "ID",
                        principalSchema: "FILTER",
                        onDelete: ReferentialAction.Cascade);
                    // This cascades too, so a link row is removed when either its filter field or
                    // its step is deleted.
                    table.ForeignKey(
                        name: "FK_FilterfelderVorgängeArbeitsschritte_VorgängeArbeitsschritte_ArbeitsschrittID",
                        column: x => x.ArbeitsschrittID,
                        principalTable: "VorgängeArbeitsschritte",
                        principalColumn: "ID",
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });

            // No schema is given, so the table goes into the database's default schema. ID values
            // are generated starting at 1 and rising by 1. The amount columns keep two decimal
            // places. NumParameter is an approximate float.
            migrationBuilder.CreateTable(
                name: "AghAbrechnungenEreignisse",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AbrechnungID = table.Column<int>(type: "int", nullable: false),
                    EreignisEreignisID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AufwandProTeilnehmer = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    KostenProTeilnehmer = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    KostenProEreignis = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    BemessungsgrundID = table.Column<int>(type: "int", nullable: true),
                    NumParameter = table.Column<double>(type: "float", nullable: true),
                    AufwandGesamt = table.Column<decimal>(type: "decimal(18,2)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the generated ID alone, so the same billing and event pair can
                    // appear in more than one row.
                    table.PrimaryKey("PK_AghAbrechnungenEreignisse", x => x.ID);
                    // Deleting an AghAbrechnungen row in the EMAW schema deletes all of its event
                    // entries here. That EMAW table must already exist.
                    table.ForeignKey(
                        name: "FK_AghAbrechnungenEreignisse_AghAbrechnungen_AbrechnungID",
                        column: x => x.AbrechnungID,
                        principalTable: "AghAbrechnungen",
                        principalColumn: "ID",
                        principalSchema: "EMAW",
                        onDelete: ReferentialAction.Cascade);
                    // This key points at the Guid column EreignisID of Ereignisse, not at an int
                    // ID column.
                    table.ForeignKey(
                        name: "FK_AghAbrechnungenEreignisse_Ereignisse_EreignisEreignisID",
                        column: x => x.EreignisEreignisID,
                        principalTable: "Ereignisse",
                        principalColumn: "EreignisID",
                        principalSchema: "EMAW",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
