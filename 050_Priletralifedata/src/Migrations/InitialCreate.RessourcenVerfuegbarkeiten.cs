/*
 * Builds the RessourcenVerfügbarkeiten table when the migration is applied. Each row has a
 * generated key, a required link to a row of QBASE.Ressourcen, and a set of Q-prefixed columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given here, so the table goes to the database's default schema while
            // the referenced table sits in QBASE. Identity "1, 1" numbers rows 1, 2, 3 and so on.
            // QBASE takes the server time from getdate() when an insert omits it, but QCBY has no
            // default and must always be supplied.
            migrationBuilder.CreateTable(
                name: "RessourcenVerfügbarkeiten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RessourceID = table.Column<int>(type: "int", nullable: false),
                    QBASE = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getdate()"),
                    QCBY = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    QCTAT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QSTOP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QSBY = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    QSTAT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QAU = table.Column<int>(type: "int", nullable: false),
                    QLOCK = table.Column<int>(type: "int", nullable: false),
                    QSTORNO = table.Column<int>(type: "int", nullable: false),
                    QSHRED = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RessourcenVerfügbarkeiten", x => x.ID);
                    // NoAction makes deleting a Ressourcen row fail while rows here still
                    // reference it. RessourceID is non-nullable, so every row must point at an
                    // existing Ressourcen.ID.
                    table.ForeignKey(
                        name: "FK_RessourcenVerfügbarkeiten_Ressourcen_RessourceID",
                        column: x => x.RessourceID,
                        principalSchema: "QBASE",
                        principalTable: "Ressourcen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
