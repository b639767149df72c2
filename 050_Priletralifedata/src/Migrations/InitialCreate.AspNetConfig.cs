/*
 * Creates the AspNetConfig table on SQL Server as the Up step of an Entity Framework Core
 * migration. The attributes bind the migration to QlDataContext and give its id, and Up queues one
 * CreateTable operation that EF executes when the migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The Id column is an identity with seed 1 and step 1, so SQL Server numbers rows 1, 2, 3
        // and inserts must not supply it. No defaults are declared, so inserts must give values
        // for ClientId, StaffId, RestrictedByIp, both Arduino columns, ExitControlByBreathalyzer
        // and ExitControlByTablet. Every nvarchar(4) column rejects text longer than four
        // characters.
        migrationBuilder.CreateTable(
            name: "AspNetConfig",
            columns: table => new
            {
                AspNetConfig_Id = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                AspNetConfig_ClientId = table.Column<int>(type: "int", nullable: false),
                AspNetConfig_StaffId = table.Column<int>(type: "int", nullable: false),
                AspNetConfig_TimestampCreation = table.Column<DateTime>(type: "datetime2", nullable: true),
                AspNetConfig_TimestampLastUpdate = table.Column<DateTime>(type: "datetime2", nullable: true),
                AspNetConfig_CorsAllowed = table.Column<string>(type: "nvarchar(max)", nullable: true),
                AspNetConfig_RestrictedByIp = table.Column<bool>(type: "bit", nullable: false),
                AspNetConfig_EntryControlByPhone = table.Column<DateTime>(type: "datetime2", nullable: true),
                AspNetConfig_ExitControlByPhone = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AspNetConfig_EntryControlByArduino = table.Column<DateTime>(type: "datetime2", nullable: false),
                AspNetConfig_ExitControlByArduino = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                AspNetConfig_EntryControlByQrScanner = table.Column<DateTime>(type: "datetime2", nullable: true),
                AspNetConfig_ExitControlByQrScanner = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AspNetConfig_ExitControlByBreathalyzer = table.Column<bool>(type: "bit", nullable: false),
                AspNetConfig_EntryControlByCCkiosk = table.Column<DateTime>(type: "datetime2", nullable: true),
                AspNetConfig_ExitControlByCCkiosk = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AspNetConfig_Sitecode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                AspNetConfig_Websessionvalidthour = table.Column<int>(type: "int", nullable: true),
                AspNetConfig_ExitControlByTablet = table.Column<bool>(type: "bit", nullable: false),
                AspNetConfig_ExitControlBySwitchBtn = table.Column<string>(type: "nvarchar(max)", nullable: true)
            },
            constraints: table =>
            {
                // The primary key is named PK_AspNetConfig, and SQL Server makes it clustered by
                // default. No foreign keys or other indexes are declared, so ClientId and StaffId
                // are not checked against any other table.
                table.PrimaryKey("PK_AspNetConfig", x => x.AspNetConfig_Id);
            });
    }
}
