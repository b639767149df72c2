/*
 * Describes, as an anonymous object, the column set of one SQL Server table for the InitialCreate
 * migration. Each property is one column definition built from the ColumnsBuilder passed in. Each
 * definition pairs a CLR type with a SQL store type and a nullability flag, and string columns
 * also get a length cap. The definitions belong to the table operation that owns the builder, so
 * the builder must come from that operation.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// The property names, Id through Column33, become the column names when these definitions
        /// are used as the columns of a table creation without explicit names.
        /// </summary>
        private static object BuildColumns(ColumnsBuilder table)
        {
            // Id is a non-null int identity seeded at 1 and stepping by 1, so SQL Server fills it
            // on insert. Non-null columns such as Column2, Column3, Column17 and Column18 carry no
            // default here, so every insert must supply them. Each maxLength mirrors its nvarchar
            // size; for example, a four-character value does not fit Column3, which is
            // nvarchar(3).
            return new
            {
                Id = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Column2 = table.Column<int>(type: "int", nullable: false),
                Column3 = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false),
                Column4 = table.Column<double>(type: "float", nullable: true),
                Column5 = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: false),
                Column6 = table.Column<int>(type: "int", nullable: true),
                Column7 = table.Column<int>(type: "int", nullable: true),
                Column8 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column9 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column10 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column11 = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                Column12 = table.Column<int>(type: "int", nullable: false),
                Column13 = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                Column14 = table.Column<bool>(type: "bit", nullable: false),
                Column15 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column16 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column17 = table.Column<DateTime>(type: "datetime2", nullable: false),
                Column18 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                Column19 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column20 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column21 = table.Column<bool>(type: "bit", nullable: false),
                Column22 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column23 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column24 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column25 = table.Column<int>(type: "int", nullable: true),
                Column26 = table.Column<int>(type: "int", nullable: false),
                Column27 = table.Column<int>(type: "int", nullable: false),
                Column28 = table.Column<int>(type: "int", nullable: true),
                Column29 = table.Column<int>(type: "int", nullable: true),
                Column30 = table.Column<int>(type: "int", nullable: true),
                Column31 = table.Column<int>(type: "int", nullable: true),
                Column32 = table.Column<int>(type: "int", nullable: true),
                Column33 = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true)
            };
        }
    }
}
