/*
 * Defines an Entity Framework Core schema migration that creates one SQL Server table named
 * AntiErrland and removes it again. Up declares every column with its SQL type, length and
 * nullability. Down drops that same table, so both methods must keep using the identical table
 * name for the migration to revert cleanly. EF Core calls Up when this migration is applied and
 * Down when the database is rolled back past it. Neither method reads or changes any row data or
 * any other shared state.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;
using System;

#nullable disable

namespace Priletra.life.data.Migrations
{
        public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Makes a single CreateTable call and nothing else, so SQL Server rejects the statement
        /// and the migration fails if a table named AntiErrland already exists. The columns
        /// declared with nullable false (mcid, mpid, olid, nt, lo, lo3, nc, pc, lc, ud, ab, lc2)
        /// need a value on every insert. All other columns accept NULL.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" has the server number rows itself, starting at 1 and
            // stepping by 1, so the first insert gets Id 1 and the next gets 2. Each decimal(18,2)
            // column holds 18 digits with 2 after the point, so the largest magnitude it can store
            // is 9999999999999999.99. Each nvarchar(n) limit counts characters: nt allows 10, av1
            // to av15 allow 128, si, si2, ab and ab2 allow 4, xd allows 50, and am2 and ah7 are
            // unbounded nvarchar(max). Each datetime2 column stores no time zone offset, and each
            // float column maps to a C# double.
            migrationBuilder.CreateTable(
                name: "AntiErrland",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    mcid = table.Column<int>(type: "int", nullable: false),
                    mpid = table.Column<int>(type: "int", nullable: false),
                    mrid = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    nu = table.Column<int>(type: "int", nullable: true),
                    olid = table.Column<int>(type: "int", nullable: false),
                    nt = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    ss = table.Column<DateTime>(type: "datetime2", nullable: true),
                    se = table.Column<DateTime>(type: "datetime2", nullable: true),
                    lo = table.Column<double>(type: "float", nullable: false),
                    lo2 = table.Column<double>(type: "float", nullable: true),
                    lo3 = table.Column<double>(type: "float", nullable: false),
                    nc = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    pc = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    kc = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    etn = table.Column<int>(type: "int", nullable: true),
                    cs = table.Column<int>(type: "int", nullable: true),
                    lon = table.Column<int>(type: "int", nullable: true),
                    ar1 = table.Column<int>(type: "int", nullable: true),
                    ar2 = table.Column<int>(type: "int", nullable: true),
                    ar3 = table.Column<int>(type: "int", nullable: true),
                    ar4 = table.Column<int>(type: "int", nullable: true),
                    ar5 = table.Column<int>(type: "int", nullable: true),
                    av1 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    lud = table.Column<DateTime>(type: "datetime2", nullable: true),
                    av2 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    fud = table.Column<DateTime>(type: "datetime2", nullable: true),
                    av3 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ji = table.Column<double>(type: "float", nullable: true),
                    av4 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    am = table.Column<double>(type: "float", nullable: true),
                    av5 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    cmi = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    av6 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    cmi2 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    av7 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ar6 = table.Column<int>(type: "int", nullable: true),
                    av8 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ar7 = table.Column<int>(type: "int", nullable: true),
                    av9 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ar8 = table.Column<int>(type: "int", nullable: true),
                    av10 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ar9 = table.Column<int>(type: "int", nullable: true),
                    av11 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ar10 = table.Column<int>(type: "int", nullable: true),
                    av12 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    cd = table.Column<int>(type: "int", nullable: true),
                    av13 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    t1 = table.Column<int>(type: "int", nullable: true),
                    av14 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    t2 = table.Column<int>(type: "int", nullable: true),
                    av15 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    dm = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    cpm = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    dv1 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    dv2 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    dv3 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    ju = table.Column<DateTime>(type: "datetime2", nullable: true),
                    t3 = table.Column<int>(type: "int", nullable: true),
                    ah4 = table.Column<double>(type: "float", nullable: true),
                    lc = table.Column<bool>(type: "bit", nullable: false),
                    iu = table.Column<DateTime>(type: "datetime2", nullable: true),
                    si = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ud = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ab = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    d1 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    si2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    lc2 = table.Column<bool>(type: "bit", nullable: false),
                    d2 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ab2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    xd = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ri = table.Column<int>(type: "int", nullable: true),
                    istr = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ah5 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    ah6 = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    am2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    d6 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    mi = table.Column<int>(type: "int", nullable: true),
                    d7 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ah7 = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                });
        }
        /// <summary>
        /// Reverses Up by removing the whole table, which deletes every stored row along with the
        /// schema. Nothing here copies the data out before the drop.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This name must match the one used in Up exactly. If the table is already gone, SQL
            // Server raises an error on the DROP and the rollback stops there.
            migrationBuilder.DropTable(
                name: "AntiErrland");
        }
    }
}
