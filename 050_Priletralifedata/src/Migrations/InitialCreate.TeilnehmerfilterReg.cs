/*
 * Builds, as the migration's upgrade step, a table that ties a person to a participant-filter
 * category, optionally pointing at one participation-history row. The nullable name, count and
 * date columns sit beside that link, so a row can hold them without it.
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
            // No schema is given, so the table lands in the connection's default schema, while all
            // three referenced tables live in QBASE or FILTER and must already exist.
            migrationBuilder.CreateTable(
                name: "TeilnehmerfilterReg",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    KategorieID = table.Column<int>(type: "int", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    TeilnahmeverlaufAnzahl = table.Column<int>(type: "int", nullable: true),
                    TeilnahmeverlaufName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TeilnahmeverlaufDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TeilnahmeverlaufDatumLetzter = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // ID is an identity starting at 1 and stepping by 1, so inserts leave it to
                    // the database.
                    table.PrimaryKey("PK_TeilnehmerfilterReg", x => x.ID);
                    // Deleting a person deletes all of that person's rows here.
                    table.ForeignKey(
                        name: "FK_TeilnehmerfilterReg_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No delete action is given, so it defaults to NoAction: deleting a
                    // participation-history row still referenced here is refused, and a null ID
                    // means no link.
                    table.ForeignKey(
                        name: "FK_TeilnehmerfilterReg_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID");
                    // Deleting a filter category removes its rows here too.
                    table.ForeignKey(
                        name: "FK_TeilnehmerfilterReg_Teilnehmerfilter_KategorieID",
                        column: x => x.KategorieID,
                        principalSchema: "FILTER",
                        principalTable: "Teilnehmerfilter",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
