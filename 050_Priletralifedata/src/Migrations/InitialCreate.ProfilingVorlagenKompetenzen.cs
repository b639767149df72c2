/*
 * Creates the table that links rows of ZALLELIO.ProfilingVorlagen to rows of ZALLELIO.Kompetenzen,
 * as one part of the InitialCreate migration. Up builds the table with a server-generated key and
 * two required, cascading foreign keys, and Down removes it again. Besides the two link columns,
 * each row holds optional descriptive text, a target level, a category index, a comment and a set
 * of nullable bookkeeping columns.
 */
using System;
using Microsoft.EntityFrameworkCore;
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
            // No schema is passed here, so the table lands in the default schema, while both
            // foreign keys point into ZALLELIO. Those principal tables must already exist when this
            // runs.
            migrationBuilder.CreateTable(
                name: "ProfilingVorlagenKompetenzen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ProfilvorlageID = table.Column<long>(type: "bigint", nullable: false),
                    KompetenzID = table.Column<long>(type: "bigint", nullable: false),
                    KompetenzN = table.Column<string>(type: "NVARCHAR(250)", nullable: true),
                    KompetenzTyp = table.Column<string>(type: "NVARCHAR(128)", nullable: true),
                    KompetenzGruppe = table.Column<string>(type: "NVARCHAR(128)", nullable: true),
                    SollStufe = table.Column<long>(type: "bigint", nullable: true),
                    KategorieIndex = table.Column<int>(type: "int", nullable: true),
                    Kommentar = table.Column<string>(type: "NVARCHAR(MAX)", nullable: true),
                    ZALLELIO = table.Column<int>(type: "int", nullable: true),
                    QMETA = table.Column<string>(type: "NVARCHAR(MAX)", nullable: true),
                    QLUPDN = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QLDELDN = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QLRECVER = table.Column<int>(type: "int", nullable: true),
                    QLDBA = table.Column<bool>(type: "bit", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the identity column ID, seeded at 1 with a step of 1, so inserts
                    // leave ID unset and SQL Server assigns it: the first row gets 1, the next 2,
                    // and so on.
                    table.PrimaryKey("PK_ProfilingVorlagenKompetenzen", x => x.ID);
                    // KompetenzID is non-nullable, so every row must point at an existing
                    // competency row. Because the action is Cascade, deleting a Kompetenzen row
                    // also deletes every link row that references it.
                    table.ForeignKey(
                        name: "FK_ProfilingVorlagenKompetenzen_Kompetenzen_KompetenzID",
                        column: x => x.KompetenzID,
                        principalTable: "Kompetenzen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // ProfilvorlageID is also required and cascades. A link row is therefore
                    // removed when either its template or its competency is deleted, without any
                    // separate cleanup step.
                    table.ForeignKey(
                        name: "FK_ProfilingVorlagenKompetenzen_ProfilingVorlagen_ProfilvorlageID",
                        column: x => x.ProfilvorlageID,
                        principalTable: "ProfilingVorlagen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the link rows with the table. The ZALLELIO principal tables are left untouched.
            migrationBuilder.DropTable(
                name: "ProfilingVorlagenKompetenzen");
        }
    }
}
