/*
 * Defines an Entity Framework Core migration that creates the applicationSettings table on SQL
 * Server and removes it again. Applying the migration runs Up, and reverting it runs Down, which
 * undoes exactly what Up created. The two attributes tie the migration to QlDataContext and give
 * it the identifier that EF Core records in its migrations history once the migration is applied.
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
            // The SqlServer:Identity annotation "1, 1" makes ID an identity column that starts at
            // 1 and increases by 1, so the database assigns it on insert. Columns marked nullable:
            // false take no default here, so each insert must supply a value for them. An
            // nvarchar(4) column holds at most 4 characters, and SQL Server rejects longer
            // strings. A decimal(18,2) column keeps two decimal places, so 1.234 is stored as
            // 1.23. The constraints callback is empty, so this call adds no keys, indexes or other
            // constraints.
            migrationBuilder.CreateTable(
                name: "applicationSettings",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AppName = table.Column<int>(type: "int", nullable: false),
                    SkinName = table.Column<int>(type: "int", nullable: false),
                    Density = table.Column<int>(type: "int", nullable: false),
                    OptikIdentifierLocal = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OnlineAllowed = table.Column<bool>(type: "bit", nullable: false),
                    BaseUri = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EncryptionKey = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    RestDateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RestCode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    RestDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SyncDateTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ColorAddition = table.Column<bool>(type: "bit", nullable: false),
                    TesterID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SyncUri = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ShutdownCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ActiveAppState = table.Column<int>(type: "int", nullable: true),
                    ActiveTestStage = table.Column<int>(type: "int", nullable: true),
                    ActiveTestType = table.Column<int>(type: "int", nullable: false),
                    FixDistanceLensData = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    FixDistanceLeft = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    FixDistanceRight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    TestLimit = table.Column<int>(type: "int", nullable: true),
                    ID2DEyeVF = table.Column<double>(type: "float", nullable: true),
                    ReadingDistance = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Test430Sample = table.Column<bool>(type: "bit", nullable: false),
                    Token = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    SessionIdentifier = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all of its stored rows along with the schema that Up
            // created.
            migrationBuilder.DropTable(
                name: "applicationSettings");
        }
    }
}
