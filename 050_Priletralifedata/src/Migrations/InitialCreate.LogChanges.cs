/*
 * Creates the LogChanges table on SQL Server through an EF Core migration. Each row records one
 * change: when, by which database user, in which table and column, the action, the old and new
 * values, and an optional key id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CHG_ID is a numeric(18,0) identity column starting at 1 with step 1, so the database
            // assigns it on insert. Every text column is required and length-capped, except
            // PRIMARYKEYID, which may be null and is unlimited.
            migrationBuilder.CreateTable(
                name: "LogChanges",
                columns: table => new
                {
                    CHG_ID = table.Column<decimal>(type: "numeric(18,0)", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CHG_DATETIME = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CHG_DB_USER = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    TABLENAME = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    COLUMNNAME = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    ACTION = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    OLDVALUE = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    NEWVALUE = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    PRIMARYKEYID = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // Keying on the identity column gives each logged change a unique id.
                    table.PrimaryKey("PK_LogChanges", x => x.CHG_ID);
                });
        }
    }
}
