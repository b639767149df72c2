/*
 * Defines the Up step of an Entity Framework Core migration for QlDataContext that creates the
 * ProfilingVorlagenFormulare table. Each row belongs to a row of ProfilingVorlagen, linked through
 * ProfilvorlageID. Beside its own fields, the table carries DB_-prefixed columns, several of them
 * capped at four characters. All constraints are declared inside the same CreateTable call, so the
 * table, its key and its link are created together.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The table gets no schema argument, so it lands in the connection's default schema,
            // while its parent is addressed as ZALLELIO.ProfilingVorlagen. That parent table must
            // already exist when this runs, or the CREATE fails.
            migrationBuilder.CreateTable(
                name: "ProfilingVorlagenFormulare",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ProfilvorlageID = table.Column<int>(type: "int", nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FormularAktiv = table.Column<bool>(type: "bit", nullable: false),
                    EingabeWertAnzeigen = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EingabepflichtFormular = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    AenderungsverbotFormular = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DB_ComputerName = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    DB_DteAnlage = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DB_KuerzelAnlage = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DB_IstGeloescht = table.Column<bool>(type: "bit", nullable: false),
                    DB_DteAenderung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DB_KuerzelAenderung = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DB_Nutzer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ProfilingVerfahrenID = table.Column<int>(type: "int", nullable: true),
                    AenderungsverbotFormularMaImmoEar = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key column. Because it is declared as a SQL Server identity
                    // with seed 1 and increment 1, the database assigns it: the first inserted row
                    // gets 1, the next gets 2, and so on.
                    table.PrimaryKey("PK_ProfilingVorlagenFormulare", x => x.ID);
                    // ProfilvorlageID is non-nullable, so every row must point at an existing
                    // ProfilingVorlagen ID. With Cascade, deleting template row 7 also deletes
                    // every row here whose ProfilvorlageID is 7, rather than the delete being
                    // refused.
                    table.ForeignKey(
                        name: "FK_ProfilingVorlagenFormulare_ProfilingVorlagen_ProfilvorlageID",
                        column: x => x.ProfilvorlageID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingVorlagen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
