/*
 * Defines the twenty-five columns of one table for an Entity Framework Core migration that targets
 * SQL Server. A builder method calls ColumnsBuilder.Column once per column, giving each one its
 * store type, nullability and length. It packs the resulting operation builders into a private
 * holder class, and that class's properties carry the column names. A CreateTable columns lambda
 * can return a holder of this shape, and EF Core turns each property name into a column name.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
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
        /// Builds each column description through the given builder. nullable: false makes a column
        /// NOT NULL, DateTime maps to datetime2 and bool maps to bit. The maxLength argument
        /// repeats the length already written in the store type, so nvarchar(4) and maxLength: 4
        /// must always be changed together. Columns typed nvarchar(max) carry no maxLength at all.
        /// </summary>
        private static TableColumns BuildTableColumns(ColumnsBuilder table) => new TableColumns
        {
            Id = table.Column<int>(type: "int", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1"),
            Column2 = table.Column<int>(type: "int", nullable: true),
            Column3 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column4 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column5 = table.Column<int>(type: "int", nullable: true),
            Column6 = table.Column<int>(type: "int", nullable: false),
            Column7 = table.Column<string>(type: "nvarchar(max)", nullable: true),
            Column8 = table.Column<int>(type: "int", nullable: false),
            Column9 = table.Column<DateTime>(type: "datetime2", nullable: false),
            Column10 = table.Column<int>(type: "int", nullable: false),
            Column11 = table.Column<int>(type: "int", nullable: false),
            Column12 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column13 = table.Column<bool>(type: "bit", nullable: false),
            Column14 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column15 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Column16 = table.Column<DateTime>(type: "datetime2", nullable: false),
            Column17 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
            Column18 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column19 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Column20 = table.Column<bool>(type: "bit", nullable: false),
            Column21 = table.Column<DateTime>(type: "datetime2", nullable: true),
            Column22 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Column23 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
            Column24 = table.Column<int>(type: "int", nullable: true),
            Column25 = table.Column<string>(type: "nvarchar(max)", nullable: true)
        };

        /// <summary>
        /// Holds one OperationBuilder per column under a named property. When EF Core reads
        /// property names as column names, renaming a property here renames the column it stands
        /// for.
        /// </summary>
        private sealed class TableColumns
        {
            /// <summary>
            /// Identity key column. The SqlServer:Identity annotation with "1, 1" makes SQL Server
            /// number rows starting at 1 and adding 1 per insert, so inserts leave this column out.
            /// </summary>
            public OperationBuilder<AddColumnOperation> Id { get; set; }
            public OperationBuilder<AddColumnOperation> Column2 { get; set; }
            public OperationBuilder<AddColumnOperation> Column3 { get; set; }
            public OperationBuilder<AddColumnOperation> Column4 { get; set; }
            public OperationBuilder<AddColumnOperation> Column5 { get; set; }
            /// <summary>
            /// Column6, Column8, Column10 and Column11 are the integer columns that reject null.
            /// Column2, Column5 and Column24 accept null.
            /// </summary>
            public OperationBuilder<AddColumnOperation> Column6 { get; set; }
            public OperationBuilder<AddColumnOperation> Column7 { get; set; }
            public OperationBuilder<AddColumnOperation> Column8 { get; set; }
            public OperationBuilder<AddColumnOperation> Column9 { get; set; }
            public OperationBuilder<AddColumnOperation> Column10 { get; set; }
            public OperationBuilder<AddColumnOperation> Column11 { get; set; }
            public OperationBuilder<AddColumnOperation> Column12 { get; set; }
            public OperationBuilder<AddColumnOperation> Column13 { get; set; }
            public OperationBuilder<AddColumnOperation> Column14 { get; set; }
            /// <summary>
            /// Column15, Column17, Column19 and Column22 share the four-character limit, and of
            /// these only Column17 rejects null.
            /// </summary>
            public OperationBuilder<AddColumnOperation> Column15 { get; set; }
            public OperationBuilder<AddColumnOperation> Column16 { get; set; }
            public OperationBuilder<AddColumnOperation> Column17 { get; set; }
            public OperationBuilder<AddColumnOperation> Column18 { get; set; }
            public OperationBuilder<AddColumnOperation> Column19 { get; set; }
            /// <summary>
            /// Column13 and Column20 are the bit columns, and both are declared NOT NULL.
            /// </summary>
            public OperationBuilder<AddColumnOperation> Column20 { get; set; }
            public OperationBuilder<AddColumnOperation> Column21 { get; set; }
            public OperationBuilder<AddColumnOperation> Column22 { get; set; }
            public OperationBuilder<AddColumnOperation> Column23 { get; set; }
            public OperationBuilder<AddColumnOperation> Column24 { get; set; }
            public OperationBuilder<AddColumnOperation> Column25 { get; set; }
        }
    }
}
