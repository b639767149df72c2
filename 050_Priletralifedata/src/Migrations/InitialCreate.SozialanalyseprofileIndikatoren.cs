#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the indicator table; the foreign key below assumes table
            // "SozialanalyseprofileBereiche" already exists in schema "ZALLELIO", so that table must
            // be created before this step runs.
            migrationBuilder.CreateTable(
                name: "SozialanalyseprofileIndikatoren",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BereichID = table.Column<int>(type: "int", nullable: false),
                    BILD = table.Column<byte[]>(type: "varbinary(20)", maxLength: 20, nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RecordFreigegeben = table.Column<bool>(type: "bit", nullable: false),
                    RecAENDERUNG = table.Column<DateTime>(type: "datetime2", nullable: true),
                    REV = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    RecZEITPUNKT = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RecVERSION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    WB = table.Column<DateTime>(type: "datetime2", nullable: true),
                    WBVERSION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    QSTORNO = table.Column<bool>(type: "bit", nullable: false),
                    WZ = table.Column<DateTime>(type: "datetime2", nullable: true),
                    WZVERSION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    QPERSON = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ZALLELIO = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is an identity column starting at 1 and stepping by 1, so inserts must
                    // not supply it.
                    table.PrimaryKey("PK_SozialanalyseprofileIndikatoren", x => x.ID);
                    // Deleting a profile area deletes all its indicators with it; BereichID is
                    // non-nullable, so every indicator must reference an existing area. The
                    // principal sits in schema "ZALLELIO" while this table has no schema given, so it
                    // lands in the default schema; both names must match when either table is
                    // moved or renamed.
                    table.ForeignKey(
                        name: "FK_SozialanalyseprofileIndikatoren_SozialanalyseprofileBereiche_BereichID",
                        column: x => x.BereichID,
                        principalTable: "SozialanalyseprofileBereiche",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
