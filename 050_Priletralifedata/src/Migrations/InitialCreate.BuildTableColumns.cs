/*
 * Describes the columns of one SQL Server table for the InitialCreate migration, using EF Core's
 * column builder to fix each column's CLR type, store type, length limit and nullability. The
 * result is an anonymous object whose property names stand for the column names.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
#nullable disable
namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Only declares columns through the given builder and returns them; keys, indexes and
        /// table creation are not handled here.
        /// </summary>
        private static object BuildTableColumns(ColumnsBuilder table)
        {
            // Column1 is a non-null int identity that starts at 1 and steps by 1. Column10 and
            // Column11 are the only required date and text columns. Every bit column is required,
            // while Column18 and Column19 are the only nullable ints.
            return new
            {
                Column1 = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Column2 = table.Column<int>(type: "int", nullable: false),
                Column3 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column4 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column5 = table.Column<int>(type: "int", nullable: false),
                Column6 = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                Column7 = table.Column<bool>(type: "bit", nullable: false),
                Column8 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column9 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column10 = table.Column<DateTime>(type: "datetime2", nullable: false),
                Column11 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                Column12 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column13 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column14 = table.Column<bool>(type: "bit", nullable: false),
                Column15 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column16 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column17 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column18 = table.Column<int>(type: "int", nullable: true),
                Column19 = table.Column<int>(type: "int", nullable: true)
            };
        }
    }
}
