/*
 * Defines the columns of one table for the InitialCreate migration as a single static helper that
 * takes an Entity Framework Core ColumnsBuilder and returns one anonymous object holding 54 column
 * definitions. Each definition comes from ColumnsBuilder.Column with an explicit SQL Server store
 * type, an optional length and a nullability flag. The method keeps no state and depends on no
 * other member, so it can be called on its own with any ColumnsBuilder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Builds every column from the given builder and returns the definitions as one anonymous
        /// object, typed as object. Its properties are named Column1 to Column54 in declaration
        /// order. The method does no checks of its own, so what happens when table is null depends
        /// on the builder's Column method.
        /// </summary>
        private static object CreateColumns(ColumnsBuilder table)
        {
            // Only Column1 (int), Column24 (bit), Column27 (datetime2), Column28 (nvarchar(4)) and
            // Column31 (bit) are declared nullable: false, and all other columns allow NULL. A
            // bool column such as Column3 can be nullable: true because the nullable argument, not
            // the generic argument, sets whether the store column accepts NULL. For each bounded
            // string, maxLength repeats the length in the type text, as in Column2 with
            // nvarchar(20) and maxLength 20. A change to one of these values therefore needs the
            // matching change to the other. Column23 and Column53 use nvarchar(max) and so pass no
            // maxLength. DateTime values map to datetime2 and bool values to bit throughout.
            return new
            {
                Column1 = table.Column<int>(type: "int", nullable: false),
                Column2 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                Column3 = table.Column<bool>(type: "bit", nullable: true),
                Column4 = table.Column<bool>(type: "bit", nullable: true),
                Column5 = table.Column<bool>(type: "bit", nullable: true),
                Column6 = table.Column<bool>(type: "bit", nullable: true),
                Column7 = table.Column<bool>(type: "bit", nullable: true),
                Column8 = table.Column<bool>(type: "bit", nullable: true),
                Column9 = table.Column<bool>(type: "bit", nullable: true),
                Column10 = table.Column<bool>(type: "bit", nullable: true),
                Column11 = table.Column<bool>(type: "bit", nullable: true),
                Column12 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column13 = table.Column<bool>(type: "bit", nullable: true),
                Column14 = table.Column<bool>(type: "bit", nullable: true),
                Column15 = table.Column<int>(type: "int", nullable: true),
                Column16 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column17 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column18 = table.Column<int>(type: "int", nullable: true),
                Column19 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column20 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column21 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column22 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column23 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Column24 = table.Column<bool>(type: "bit", nullable: false),
                Column25 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column26 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column27 = table.Column<DateTime>(type: "datetime2", nullable: false),
                Column28 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                Column29 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column30 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column31 = table.Column<bool>(type: "bit", nullable: false),
                Column32 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column33 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column34 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column35 = table.Column<int>(type: "int", nullable: true),
                Column36 = table.Column<int>(type: "int", nullable: true),
                Column37 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                Column38 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column39 = table.Column<int>(type: "int", nullable: true),
                Column40 = table.Column<int>(type: "int", nullable: true),
                Column41 = table.Column<int>(type: "int", nullable: true),
                Column42 = table.Column<int>(type: "int", nullable: true),
                Column43 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                Column44 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column45 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column46 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column47 = table.Column<int>(type: "int", nullable: true),
                Column48 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                Column49 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column50 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column51 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                Column52 = table.Column<bool>(type: "bit", nullable: true),
                Column53 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Column54 = table.Column<bool>(type: "bit", nullable: true)
            };
        }
    }
}
