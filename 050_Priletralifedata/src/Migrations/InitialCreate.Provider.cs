/*
 * Defines an Entity Framework Core migration for the SQL Server schema of QlDataContext. Up
 * creates the Provider table, and Down drops it again. The two attributes bind this class to that
 * context and to its migration id, which EF uses to order migrations and to record which ones are
 * applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Builds one CreateTable operation. The identity annotation "1, 1" makes SQL Server number
        /// dbkProvider from 1 upward by 1, so inserts leave that column out.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The database sets no default values, so every insert must give dbk, iSort,
            // blnActive, dtCreate, strUsrCreate and blnDelete. The nvarchar(4) user columns reject
            // longer text. No foreign key is declared on iCategProviderId.
            migrationBuilder.CreateTable(
                name: "Provider",
                columns: table => new
                {
                    dbkProvider = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    dbk = table.Column<int>(type: "int", nullable: false),
                    dtValidFrom = table.Column<DateTime>(type: "datetime2", nullable: true),
                    dtValidTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    iSort = table.Column<int>(type: "int", nullable: false),
                    blnActive = table.Column<bool>(type: "bit", nullable: false),
                    dtActive = table.Column<DateTime>(type: "datetime2", nullable: true),
                    strUsrActive = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    dtCreate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    strUsrCreate = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    dtUpdate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    strUsrUpdate = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    blnDelete = table.Column<bool>(type: "bit", nullable: false),
                    dtDelete = table.Column<DateTime>(type: "datetime2", nullable: true),
                    strUsrDelete = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    strPathImages = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    iCategProviderId = table.Column<int>(type: "int", nullable: true),
                    jsonData = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key sits on the identity column alone, so each generated number is
                    // unique.
                    table.PrimaryKey("PK_Provider", x => x.dbkProvider);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all of its rows. Since Up created only this table, Down
            // fully reverses it.
            migrationBuilder.DropTable(
                name: "Provider");
        }
    }
}
