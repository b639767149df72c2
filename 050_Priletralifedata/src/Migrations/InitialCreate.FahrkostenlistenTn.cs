/*
 * Builds the FahrkostenlistenTn table in the Up step of the InitialCreate migration. Each row ties
 * one person to one Fahrkostenliste and one Teilnahmeverlauf. Deleting a Fahrkostenliste or a
 * person removes that person's rows, but deleting a Teilnahmeverlauf that is still referenced is
 * blocked. No schema is named for this table, while its principal tables sit in QCASH and QBASE.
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
            // Every column is non-nullable, so each insert must supply all three foreign keys and
            // every text field. ID is a bigint identity that SQL Server fills from 1 in steps of
            // 1, so callers never set it.
            migrationBuilder.CreateTable(
                name: "FahrkostenlistenTn",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    FahrkostenlisteID = table.Column<int>(type: "int", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    Hinfahrt = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    von = table.Column<DateTime>(type: "datetime2", nullable: false),
                    bis = table.Column<DateTime>(type: "datetime2", nullable: false),
                    km = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Krankheit = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Urlaub = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Bemerkung = table.Column<int>(type: "int", nullable: false),
                    Summe = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Oepnv = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the generated ID alone, so the same person may appear several
                    // times on one list.
                    table.PrimaryKey("PK_FahrkostenlistenTn", x => x.ID);
                    // With Cascade, deleting a row in QCASH.Fahrkostenlisten also deletes every
                    // row here that points to it.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTn_Fahrkostenlisten_FahrkostenlisteID",
                        column: x => x.FahrkostenlisteID,
                        principalTable: "Fahrkostenlisten",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a person from QBASE.PersonenBase also deletes all of that person's
                    // rows here.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTn_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // With NoAction, SQL Server rejects deleting a Teilnahmeverlauf while any row
                    // here still references it. Those rows must be deleted or pointed elsewhere
                    // first.
                    table.ForeignKey(
                        name: "FK_FahrkostenlistenTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
