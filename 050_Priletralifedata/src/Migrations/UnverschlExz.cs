/*
 * Creates the List_Unverschluesslungen table, which holds Key and Types text pairs grouped by an
 * integer Gruppe.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model.Teilnehmer;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class UnverschlExz : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity seed is 0, not 1, so the first inserted row gets ID 0 and the next gets
            // 1. Key, Types and Gruppe are all required.
            migrationBuilder.CreateTable(
                name: "List_Unverschluesslungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "0, 1"),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Types = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Gruppe = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Only the primary key is defined, so nothing indexes Key or requires it to be
                    // unique.
                    table.PrimaryKey("PK_List_Unverschluesslungen", x => x.ID);
                });
        }
    }
}
