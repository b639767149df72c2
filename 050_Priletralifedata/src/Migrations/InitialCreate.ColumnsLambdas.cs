/*
 * Describes the columns of one SQL Server table for an Entity Framework Core migration.
 * BuildColumns takes the ColumnsBuilder the migration supplies, creates thirty-four
 * AddColumnOperation builders in a fixed order and returns them together in one jk value. Each
 * column's position in the argument list matches its position among jk's type arguments, so
 * reordering, adding or removing a column must change both lists alike. Column names are not set
 * here; every call gives only the CLR type, the store type, a length where needed and nullability.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Marked serializable and sealed; it holds no state, only the one method that builds the
        /// column set.
        /// </summary>
        [Serializable]
        private sealed class ColumnsLambdas
        {
            /// <summary>
            /// Needs a live ColumnsBuilder from the table being created, since every column builder
            /// is made by calling into it. The return type lists exactly thirty-four ColumnOp
            /// slots, ten per row plus four.
            /// </summary>
            internal global::jk<
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns(ColumnsBuilder table)
            {
                // The first column is a non-null int with identity seed 1 and step 1, so SQL
                // Server numbers new rows 1, 2, 3 and so on. String columns pair an nvarchar(n)
                // store type with maxLength n, for example nvarchar(4) with 4; nvarchar(max) has
                // no maxLength. The two decimals differ in precision, 19 against 18, and both keep
                // two digits after the point.
                return new global::jk<
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<double>(type: "float", nullable: true),
                    table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    table.Column<decimal>(type: "decimal(19,2)", nullable: true),
                    table.Column<double>(type: "float", nullable: true),
                    table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    table.Column<double>(type: "float", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true),
                    table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    table.Column<DateTime>(type: "datetime2", nullable: false),
                    table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true),
                    table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true),
                    table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true));
            }
        }
    }
}
