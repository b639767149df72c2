/*
 * Defines an Entity Framework Core migration for a SQL Server database, tied to the data context
 * type named in its attribute. Up creates a single "Clients" table, and Down drops that same
 * table, so applying and then reverting the migration returns the schema to its prior state. The
 * string in the Migration attribute is the identifier EF Core records in its history table to tell
 * whether this step has already run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only ID gets the SQL Server identity annotation, with seed 1 and step 1, so the
            // database assigns 1, 2, 3 and so on to new rows. Columns marked nullable: false
            // reject NULL on insert. Each maxLength matches its nvarchar size, so Client_Code
            // holds one character and Created_By at most four.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Firm_ID = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Strapline = table.Column<int>(type: "int", nullable: false),
                    Client_Code = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: false),
                    Addr1 = table.Column<int>(type: "int", nullable: true),
                    Addr2 = table.Column<int>(type: "int", nullable: true),
                    Addr3 = table.Column<int>(type: "int", nullable: true),
                    Purged = table.Column<bool>(type: "bit", nullable: false),
                    Created_On = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Created_By = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Last_Update = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Last_User = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    Last_PC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PC = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Nett_MGN = table.Column<bool>(type: "bit", nullable: false),
                    Plr_Account_Code = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Plr_Account_Oper_2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Plr_Account_Cart_Code = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Post_Bus = table.Column<int>(type: "int", nullable: true)
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes Up by removing the whole table, so every Clients row is lost when this
            // migration is reverted.
            migrationBuilder.DropTable(
                name: "Clients");
        }
    }
}
