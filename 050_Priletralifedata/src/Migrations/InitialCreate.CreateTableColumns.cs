/*
 * Describes the columns of one SQL Server table for an Entity Framework Core migration, as one
 * part of the migration class. A single static helper takes a ColumnsBuilder and returns an
 * anonymous object whose shape fits the column factory that MigrationBuilder.CreateTable accepts.
 * In that object, each property name becomes a column name, and each value carries the column's
 * store type, length and nullability.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {  
        /// <summary>
        /// The helper reads and keeps no state and sends nothing to the database. It only builds
        /// column descriptions, so each call returns a new, independent object.
        /// </summary>
        private static object CreateTableColumns(ColumnsBuilder table)
        {
            // Id is an identity column starting at 1 and stepping by 1, so the database assigns
            // its values. The other non-nullable columns have no defaults here and must be given
            // on every insert. Each nvarchar(4), nvarchar(50) and nvarchar(500) column repeats its
            // length in maxLength so the model and the store type agree. The nvarchar(max) columns
            // have no length limit.
            return new
            {
                Id = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Column2 = table.Column<int>(type: "int", nullable: false),
                Column3 = table.Column<int>(type: "int", nullable: false),
                Column4 = table.Column<double>(type: "float", nullable: false),
                Column5 = table.Column<int>(type: "int", nullable: true),
                Column6 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column7 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column8 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column9 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column10 = table.Column<int>(type: "int", nullable: false),
                Column11 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Column12 = table.Column<bool>(type: "bit", nullable: false),
                Column13 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column14 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column15 = table.Column<DateTime>(type: "datetime2", nullable: false),
                Column16 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                Column17 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column18 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column19 = table.Column<bool>(type: "bit", nullable: false),
                Column20 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column21 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                Column22 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Column23 = table.Column<int>(type: "int", nullable: true),
                Column24 = table.Column<DateTime>(type: "datetime2", nullable: false),
                Column25 = table.Column<int>(type: "int", nullable: false),
                Column26 = table.Column<int>(type: "int", nullable: false),
                Column27 = table.Column<DateTime>(type: "datetime2", nullable: true),
                Column28 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Column29 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Column30 = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                Column31 = table.Column<string>(type: "nvarchar(max)", nullable: true)
            };
        }
    }
}
