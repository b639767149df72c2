/*
 * Defines the column set of one SQL Server table for an Entity Framework Core migration. A single
 * static method asks the ColumnsBuilder for twenty-two columns in a fixed order and returns them
 * as one positional bundle. No column names are set here, so each definition is tied to its place
 * only by that order.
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
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Passes the builders to the fc constructor in the order they are written. Inserting,
        /// removing or swapping a line therefore shifts every later slot, and the list must still
        /// match the 22 type arguments. The first slot is a non-null int with the
        /// SqlServer:Identity annotation "1, 1", so the database generates its values starting at 1
        /// and stepping by 1. Each bounded nvarchar(n) line also passes maxLength n, while
        /// nvarchar(max) passes no length.
        /// </summary>
        private static global::fc<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns(ColumnsBuilder table) => new(table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
 table.Column<DateTime>(type: "datetime2", nullable: true),
 table.Column<DateTime>(type: "datetime2", nullable: true),
 table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
 table.Column<DateTime>(type: "datetime2", nullable: true),
 table.Column<string>(type: "nvarchar(max)", nullable: true),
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
 table.Column<bool>(type: "bit", nullable: false),
 table.Column<int>(type: "int", nullable: true),
 table.Column<int>(type: "int", nullable: true),
 table.Column<int>(type: "int", nullable: false));
    }
}
