/*
 * Builds, within the InitialCreate migration's Up step, the SQL Server table
 * VorgängeStatuswechselGründe, with an auto-numbered integer key, a required name of up to 300
 * characters, and a mix of optional and required int, bit, datetime2 and short nvarchar columns.
 */
namespace Priletra.life.data.Migrations;

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The identity annotation "1, 1" seeds the ID at 1 with step 1, so the first three
        // inserted rows get IDs 1, 2 and 3. Inserts must supply Name, ISU, B1D, B2 and SA because
        // they are not nullable, and B2 accepts at most 4 characters.
        migrationBuilder.CreateTable(
            name: "VorgängeStatuswechselGründe",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Name = table.Column<string>(type: "nvarchar(300)", maxLength: 300, nullable: false),
                L = table.Column<int>(type: "int", nullable: true),
                Top = table.Column<int>(type: "int", nullable: true),
                ISU = table.Column<bool>(type: "bit", nullable: false),
                ISD = table.Column<DateTime>(type: "datetime2", nullable: true),
                B1 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                B1D = table.Column<DateTime>(type: "datetime2", nullable: false),
                B2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                ND1 = table.Column<DateTime>(type: "datetime2", nullable: true),
                ND2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                SA = table.Column<bool>(type: "bit", nullable: false),
                SD = table.Column<DateTime>(type: "datetime2", nullable: true),
                SD2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                ST = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                D = table.Column<int>(type: "int", nullable: true)
            },
            constraints: table =>
            {
                // The key constraint is named explicitly, so any later migration that alters or
                // drops it must use this exact name.
                table.PrimaryKey("PK_VorgängeStatuswechselGründe", x => x.ID);
            });
    }
}
