/*
 * Declares the 29 columns of a SQL Server table through EF Core's migration column builder and
 * hands them back as one positional tuple. Each element is built independently from the same
 * ColumnsBuilder. No column names are set here, so tuple position alone tells the columns apart
 * and fixes their order.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations;

public partial class InitialCreate : Migration
{
    /// <summary>
    /// Serializable only marks the type for runtime serialization. It holds no fields, so its one
    /// method is all it contributes.
    /// </summary>
    [Serializable]
    private sealed class ColumnDefinitions
    {
        /// <summary>
        /// The tuple type lists 29 elements and must match the expression exactly. Adding, removing
        /// or moving a column means editing both. Element 1 is a required int annotated
        /// SqlServer:Identity "1, 1", meaning values start at 1 and step by 1. Strings with a
        /// maxLength become nvarchar(n). Element 7 is a required nvarchar(500), and element 20 is
        /// the only required nvarchar(4). The two unbounded strings, elements 8 and 29, are
        /// nullable nvarchar(max). Element 19 is the only non-null datetime2.
        /// </summary>
        internal (OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>) BuildColumns(ColumnsBuilder table) => 
            (table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"), table.Column<int>(type: "int", nullable: false), table.Column<int>(type: "int", nullable: true), table.Column<int>(type: "int", nullable: true), table.Column<int>(type: "int", nullable: true), table.Column<bool>(type: "bit", nullable: false), table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false), table.Column<string>(type: "nvarchar(max)", nullable: true), table.Column<int>(type: "int", nullable: false), table.Column<DateTime>(type: "datetime2", nullable: true),
            table.Column<DateTime>(type: "datetime2", nullable: true), table.Column<bool>(type: "bit", nullable: false), table.Column<bool>(type: "bit", nullable: false), table.Column<bool>(type: "bit", nullable: false), table.Column<bool>(type: "bit", nullable: false), table.Column<bool>(type: "bit", nullable: false), table.Column<DateTime>(type: "datetime2", nullable: true), table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true), table.Column<DateTime>(type: "datetime2", nullable: false), table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
            table.Column<DateTime>(type: "datetime2", nullable: true), table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true), table.Column<bool>(type: "bit", nullable: false), table.Column<DateTime>(type: "datetime2", nullable: true), table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true), table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true), table.Column<int>(type: "int", nullable: true), table.Column<bool>(type: "bit", nullable: false), 
            table.Column<string>(type: "nvarchar(max)", nullable: true));
    }
}
