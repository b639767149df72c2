/*
 * Creates the EmailAddr table in SQL Server as an Entity Framework Core migration tied to
 * QlDataContext. Up runs a single CreateTable call whose column list fixes each column's SQL type,
 * length limit and nullability. The migrations runner calls Up when it applies this migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.Persistence;

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
		// Id is filled by SQL Server as an identity starting at 1 and rising by 1, so inserts
		// leave it unset; the string columns are capped at 4, 50 or 200 characters, while S is
		// unbounded.
		migrationBuilder.CreateTable(
			name: "EmailAddr",
			columns: table => new
			{
				Id = table.Column<int>(type: "int", nullable: false)
					.Annotation("SqlServer:Identity", "1, 1"),
				A = table.Column<int>(type: "int", nullable: true),
				B = table.Column<int>(type: "int", nullable: false),
				C = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
				D = table.Column<bool>(type: "bit", nullable: false),
				E = table.Column<bool>(type: "bit", nullable: false),
				F = table.Column<DateTime>(type: "datetime2", nullable: true),
				H = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				I = table.Column<DateTime>(type: "datetime2", nullable: false),
				J = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
				K = table.Column<DateTime>(type: "datetime2", nullable: true),
				L = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				M = table.Column<bool>(type: "bit", nullable: false),
				N = table.Column<DateTime>(type: "datetime2", nullable: true),
				O = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				Q = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
				R = table.Column<int>(type: "int", nullable: true),
				S = table.Column<string>(type: "nvarchar(max)", nullable: true)
			},
			constraints: table =>
			{
				// The key is on Id alone, and EF Core's SQL Server provider makes it clustered by
				// default.
				table.PrimaryKey("PK_EmailAddr", x => x.Id);
			});
	}

	/// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
