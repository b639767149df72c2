/*
 * Defines the 29 columns, with SQL Server types, for a table created by the InitialCreate Entity
 * Framework Core migration. CreateColumns takes the ColumnsBuilder that a table-creation call
 * passes in and asks it for one AddColumnOperation builder per column. It then returns all 29
 * builders together in a single ey value, in declaration order. No state is kept between calls, so
 * each call makes new builders from the table builder it is given.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The return type and the constructed type must each list exactly as many
            /// AddColumnBuilder type arguments as builders are passed. Adding or removing a column
            /// means changing both lists and the argument list together, or the code will not
            /// compile.
            /// </summary>
            internal global::ey<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateColumns(ColumnsBuilder table)
            {
                // This is the only identity column. With SqlServer:Identity set to "1, 1", SQL
                // Server numbers new rows starting at 1 and stepping by 1, so inserts leave this
                // value to the database. SQL Server requires identity columns to be non-nullable.
                AddColumnBuilder column1 = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                // Nullability comes from the nullable flag, not the generic argument, so this int
                // column still accepts NULL on insert.
                AddColumnBuilder column2 = table.Column<int>(type: "int", nullable: true);
                // maxLength repeats the length in the type string. Both give a 50-character limit,
                // so a 51-character value does not fit this column.
                AddColumnBuilder column3 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true);
                AddColumnBuilder column4 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true);
                AddColumnBuilder column5 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true);
                AddColumnBuilder column6 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true);
                AddColumnBuilder column7 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true);
                AddColumnBuilder column8 = table.Column<DateTime>(type: "datetime2", nullable: true);
                AddColumnBuilder column9 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true);
                AddColumnBuilder column10 = table.Column<int>(type: "int", nullable: true);
                // nvarchar(max) takes no maxLength argument, which leaves this column unbounded,
                // unlike the sized string columns around it.
                AddColumnBuilder column11 = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // This bit column is non-nullable and declares no default, so each insert must
                // supply 0 or 1. Columns 19 and 27 follow the same rule.
                AddColumnBuilder column12 = table.Column<bool>(type: "bit", nullable: false);
                AddColumnBuilder column13 = table.Column<DateTime>(type: "datetime2", nullable: true);
                AddColumnBuilder column14 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true);
                // Unlike the neighbouring datetime2 and nvarchar(4) columns, column15 and column16
                // are both required, so neither can be left NULL on insert.
                AddColumnBuilder column15 = table.Column<DateTime>(type: "datetime2", nullable: false);
                AddColumnBuilder column16 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false);
                AddColumnBuilder column17 = table.Column<DateTime>(type: "datetime2", nullable: true);
                AddColumnBuilder column18 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true);
                AddColumnBuilder column19 = table.Column<bool>(type: "bit", nullable: false);
                AddColumnBuilder column20 = table.Column<DateTime>(type: "datetime2", nullable: true);
                AddColumnBuilder column21 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true);
                AddColumnBuilder column22 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true);
                AddColumnBuilder column23 = table.Column<int>(type: "int", nullable: true);
                AddColumnBuilder column24 = table.Column<int>(type: "int", nullable: true);
                AddColumnBuilder column25 = table.Column<int>(type: "int", nullable: true);
                AddColumnBuilder column26 = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true);
                AddColumnBuilder column27 = table.Column<bool>(type: "bit", nullable: false);
                AddColumnBuilder column28 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true);
                AddColumnBuilder column29 = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // Builders are passed by position, so the Nth constructor argument is the Nth
                // definition above. Swapping two arguments swaps which definition fills those
                // slots.
                return new global::ey<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15, column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25, column26, column27, column28, column29);
            }
        }
    }
}
