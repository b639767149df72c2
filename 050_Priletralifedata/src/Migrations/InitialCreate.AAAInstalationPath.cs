#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // IAID is filled by SQL Server as an identity seeded at 1 and stepping by 1, so the first
        // row gets 1, the next 2, and it is the only key; no foreign keys are declared, so IABID,
        // AAGID, CTGID and ITID are plain ints. Inserts must supply every column marked nullable
        // false, including FullPath and IDModifiedLP. FilePath, FullPath, InstalationPathName and
        // RowPguid hold at most four characters, and IDLabel at most fifty.
        migrationBuilder.CreateTable(
            name: "AAA_InstalationPath",
            columns: table => new
            {
                IAID = table
                        .Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                IABID = table.Column<int>(type: "int", nullable: false),
                AAGID = table.Column<int>(type: "int", nullable: false),
                IACreatedUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                IAModifiedUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                IAPath = table.Column<string>(type: "nvarchar(max)", nullable: true),
                IsComplete = table.Column<bool>(type: "bit", nullable: false),
                CTGID = table.Column<int>(type: "int", nullable: false),
                UtcOffset = table.Column<bool>(type: "bit", nullable: false),
                IDModifiedUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                FilePath = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                IDModifiedLP = table.Column<DateTime>(type: "datetime2", nullable: false),
                FullPath = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                IDCreatedLP = table.Column<DateTime>(type: "datetime2", nullable: true),
                InstalationPathName = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                IDUsesDownLevel = table.Column<bool>(type: "bit", nullable: false),
                IDLastModifiedUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                RowPguid = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                IDLabel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                ITID = table.Column<int>(type: "int", nullable: true)
            },
            constraints: table => table.PrimaryKey("PK_AAA_InstalationPath", x => x.IAID));
    }
}
