/*
 * Creates the AnwesenheitAUB table when the InitialCreate migration is applied. Each row is a
 * dated record tied to one Teilnahmeverlauf, plus a set of Q-prefixed columns. It is linked by
 * cascading foreign keys to ZALLELIO.EntryBase and QBASE.Teilnahmeverlauf.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core calls Up when the migration is applied to the database. The column types given,
        /// datetime2 and bigint, are SQL Server types.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so the table lands in the connection's default schema,
            // unlike its two parent tables. Inserts must supply non-null Erfasst,
            // TeilnahmeverlaufID, QMODTIME and QMODUSER, since no defaults are defined.
            migrationBuilder.CreateTable(
                name: "AnwesenheitAUB",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    Erfasst = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    ErfassungsgrundID = table.Column<int>(type: "int", nullable: true),
                    QVERSION = table.Column<int>(type: "int", nullable: true),
                    QF_NEW = table.Column<int>(type: "int", nullable: true),
                    QF_FAV = table.Column<int>(type: "int", nullable: true),
                    QSTATE = table.Column<int>(type: "int", nullable: true),
                    QMODTIME = table.Column<DateTime>(type: "datetime2", nullable: false),
                    QMODUSER = table.Column<int>(type: "int", nullable: false),
                    QMODPROG = table.Column<long>(type: "bigint", nullable: true),
                    QCARETECH = table.Column<int>(type: "int", nullable: true),
                    QCARESYNC = table.Column<int>(type: "int", nullable: true),
                    QCARECOLL = table.Column<int>(type: "int", nullable: true),
                    QCARECFL = table.Column<int>(type: "int", nullable: true),
                    QDOCS = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is both the primary key and a foreign key to ZALLELIO.EntryBase, so each row
                    // shares its key with exactly one base entry (table-per-type style); ID is not
                    // identity-generated and must come from the base entry.
                    table.PrimaryKey("PK_AnwesenheitAUB", x => x.ID);
                    // Cascade means deleting an EntryBase row also deletes its matching
                    // AnwesenheitAUB row, so no row is left without its base entry.
                    table.ForeignKey(
                        name: "FK_AnwesenheitAUB_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Many AnwesenheitAUB rows can reference one Teilnahmeverlauf. Deleting that
                    // Teilnahmeverlauf row removes all of them.
                    table.ForeignKey(
                        name: "FK_AnwesenheitAUB_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
