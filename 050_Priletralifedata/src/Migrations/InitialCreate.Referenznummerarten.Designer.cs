using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Referenznummerarten",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Typ = table.Column<int>(type: "int", nullable: false),
                    Gueltig_von = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Gueltig_bis = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Link_Reh = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Link_Abf = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Link_Uml = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    UsrMand = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UsrUser = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Referenznummerarten", x => x.ID);
                    table.ForeignKey(
                        name: "FK_Referenznummerarten_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.NoAction);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Referenznummerarten_MandantID",
                table: "Referenznummerarten",
                column: "MandantID");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Referenznummerarten");
        }
    }
}
