/*
 * Describes the columns of a SQL Server table for an Entity Framework Core migration bound to
 * QlDataContext. A static delegate takes a ColumnsBuilder and returns a TableColumns object, and
 * each property of that object holds one column definition. The delegate has the shape that
 * MigrationBuilder.CreateTable takes for its columns argument, where each property name becomes
 * the column name.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations {
/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration {
/// <summary>
/// Defines seventeen columns. Id is an identity that starts at 1 and rises by 1. Each nullable
/// argument decides whether the generated DDL allows NULL. Each string column's maxLength matches
/// its nvarchar size (4 or 50), so the model and the schema agree on lengths.
/// </summary>
static readonly Func<ColumnsBuilder, TableColumns> buildColumns = table => new TableColumns {
 Id = table.Column<int>(type: "int", nullable: false)
  .Annotation("SqlServer:Identity", "1, 1"),
 Number1 = table.Column<int>(type: "int", nullable: false),
 Flag1 = table.Column<bool>(type: "bit", nullable: false),
 Number2 = table.Column<int>(type: "int", nullable: false),
 OptionalNumber1 = table.Column<int>(type: "int", nullable: true),
 Flag2 = table.Column<bool>(type: "bit", nullable: false),
 OptionalDate1 = table.Column<DateTime>(type: "datetime2", nullable: true),
 OptionalCode1 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
 Date1 = table.Column<DateTime>(type: "datetime2", nullable: false),
 Code1 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
 OptionalDate2 = table.Column<DateTime>(type: "datetime2", nullable: true),
 OptionalCode2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
 Flag3 = table.Column<bool>(type: "bit", nullable: false),
 OptionalDate3 = table.Column<DateTime>(type: "datetime2", nullable: true),
 OptionalCode3 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
 OptionalText = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
 OptionalNumber2 = table.Column<int>(type: "int", nullable: true)
};

/// <summary>
/// Gives the column set a fixed, named type. The properties are init-only, so the delegate fills
/// them once and later code can only read them. Under CreateTable the property names become the
/// column names, so renaming a property renames its column.
/// </summary>
private sealed class TableColumns {
 public OperationBuilder<AddColumnOperation> Id { get; init; }
 public OperationBuilder<AddColumnOperation> Number1 { get; init; }
 public OperationBuilder<AddColumnOperation> Flag1 { get; init; }
 public OperationBuilder<AddColumnOperation> Number2 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalNumber1 { get; init; }
 public OperationBuilder<AddColumnOperation> Flag2 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalDate1 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalCode1 { get; init; }
 /// <summary>
 /// Date1 and Code1 are the only date and string columns that reject NULL; the Optional-prefixed
 /// columns accept it.
 /// </summary>
 public OperationBuilder<AddColumnOperation> Date1 { get; init; }
 public OperationBuilder<AddColumnOperation> Code1 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalDate2 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalCode2 { get; init; }
 public OperationBuilder<AddColumnOperation> Flag3 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalDate3 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalCode3 { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalText { get; init; }
 public OperationBuilder<AddColumnOperation> OptionalNumber2 { get; init; }
}
}
}
