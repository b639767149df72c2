using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddPrimaryKey(
                name: "PK_SendeaufträgePositionen",
                table: "SendeaufträgePositionen",
                column: "ID",
                schema: "VALDELOR");

            migrationBuilder.AddForeignKey(
                name: "FK_SendeaufträgePositionen_Sendeaufträge_SendeauftragID",
                table: "SendeaufträgePositionen",
                column: "SendeauftragID",
                principalTable: "Sendeaufträge",
                principalColumn: "ID",
                schema: "VALDELOR",
                principalSchema: "VALDELOR",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
