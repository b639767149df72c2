/*
 * Defines the migration step that creates the SchedulerResources table when applied and removes it
 * when rolled back. Entity Framework Core runs Up to build the table with its columns and primary
 * key, and Down to drop it again, so the two methods must stay mirror images of each other.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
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
            // The column types and nullability here become the SQL Server schema. UniqueID is an
            // identity column starting at 1 and stepping by 1, so the database generates its
            // value. Kurzname, Group, Ki, Datumsdatum and TempX are non-nullable, so every row
            // needs a value for them. maxLength caps string widths, so TempX, for example, cannot
            // hold more than 4 characters.
            migrationBuilder.CreateTable(
                name: "SchedulerResources",
                columns: table => new
                {
                    UniqueID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Kurzname = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SchedulerID = table.Column<int>(type: "int", nullable: true),
                    VeranstaltungID = table.Column<byte[]>(type: "varbinary(20)", maxLength: 20, nullable: true),
                    Color = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DefaultTitel = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Group = table.Column<bool>(type: "bit", nullable: false),
                    Geburtsdatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DateX = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Datumsdatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TempX = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    BuchungenStarten = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Bs = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Ki = table.Column<bool>(type: "bit", nullable: false),
                    BuchungenBeenden = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Be = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MandantGuid = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Ppp = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers only UniqueID, and no other indexes or foreign keys are
                    // declared, so SchedulerID and VeranstaltungID get no referential checks.
                    table.PrimaryKey("PK_SchedulerResources", x => x.UniqueID);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored row with it, so rolling back restores the
            // schema only and not the data.
            migrationBuilder.DropTable(
                name: "SchedulerResources");
        }
    }
}
