/*
 * Builds a link table that ties each BausteineTn row to an optional Kompetenzen row and an
 * optional LehrpläneInhalte row. Up adds the table with a server-generated key and three foreign
 * keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence;

#pragma warning disable CS8625

namespace Priletra.life.data.Migrations {
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration {
        /// <summary>
        /// This creates only the link table. The principal tables in schema ZALLELIO must already
        /// exist when this step runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) {
            // The table name is not schema-qualified here, unlike its three principal tables in
            // ZALLELIO.
            migrationBuilder.CreateTable(
                name: "BausteineTnAbschnitte",
                columns: table => new {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BausteinTnID = table.Column<long>(type: "bigint", nullable: false),
                    KompetenzID = table.Column<long>(type: "bigint", nullable: true),
                    AbschnittID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table => {
                    // ID comes from a SQL Server identity column seeded at 1 with step 1, so
                    // inserts must not supply it.
                    table.PrimaryKey("PK_BausteineTnAbschnitte", x => x.ID);
                    // Deleting a BausteineTn row also deletes its link rows. BausteinTnID is
                    // non-nullable, so every link row needs one.
                    table.ForeignKey(
                        name: "FK_BausteineTnAbschnitte_BausteineTn_BausteinTnID",
                        column: x => x.BausteinTnID,
                        principalTable: "BausteineTn",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // NoAction blocks deleting a Kompetenzen row while links still point to it.
                    // Because KompetenzID is nullable, a link may have no competence.
                    table.ForeignKey(
                        name: "FK_BausteineTnAbschnitte_Kompetenzen_KompetenzID",
                        column: x => x.KompetenzID,
                        principalTable: "Kompetenzen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.NoAction);
                    // This key uses the same nullable, NoAction rule, though the column name
                    // AbschnittID differs from its principal table name.
                    table.ForeignKey(
                        name: "FK_BausteineTnAbschnitte_LehrpläneInhalte_AbschnittID",
                        column: x => x.AbschnittID,
                        principalTable: "LehrpläneInhalte",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
