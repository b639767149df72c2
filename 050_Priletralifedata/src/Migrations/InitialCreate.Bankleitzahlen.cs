/*
 * Defines the Up step of an Entity Framework Core migration that creates the SQL Server table
 * Bankleitzahlen. It has a database-generated integer key and nullable text and integer columns,
 * each text column capped at its declared length.
 */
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
            // Identity "1, 1" means seed 1 and increment 1, so SQL Server numbers inserted rows 1,
            // 2, 3 without the caller supplying Id. Text longer than a column's nvarchar length,
            // such as 21 characters for Ort, makes the insert fail.
            migrationBuilder.CreateTable(
                name: "Bankleitzahlen",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Kurzbez = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Ort = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Plz = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true),
                    Nummer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Sitz = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Blz = table.Column<int>(type: "int", nullable: true),
                    Bic = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Inst_Name = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    Formerly = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: true)
                },
                constraints: table =>
                {
                    // Id is both the identity column and the primary key, so each row's key is
                    // unique and is never null.
                    table.PrimaryKey("PK_Bankleitzahlen", x => x.Id);
                });
        }
    }
}
