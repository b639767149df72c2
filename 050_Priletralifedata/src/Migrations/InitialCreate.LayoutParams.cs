/*
 * Creates the LayoutParams table on SQL Server when the migration is applied, and drops it again
 * when the migration is rolled back. Up defines every column with its store type, nullability and
 * length, then makes LayoutParamId the primary key. Down is the exact reverse of Up, so applying
 * and then reverting leaves no table behind.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // LayoutParamId is an identity column that starts at 1 and grows by 1, so the database
            // assigns it on insert. The bit columns, LastChanged and SkeletonId are non-nullable,
            // so every row must supply them. The four-character ids, Environment (50) and
            // FrameReady (100) are length-capped, and SQL Server rejects values that are too long.
            migrationBuilder.CreateTable(
                name: "LayoutParams",
                columns: table => new
                {
                    LayoutParamId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Device_Height = table.Column<int>(type: "int", nullable: true),
                    Window_Height = table.Column<int>(type: "int", nullable: true),
                    Body_Height = table.Column<int>(type: "int", nullable: true),
                    FoundAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SavedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsLayoutBacked = table.Column<bool>(type: "bit", nullable: false),
                    AvailableSpace = table.Column<double>(type: "float", nullable: true),
                    TotalParts = table.Column<int>(type: "int", nullable: true),
                    Body_Width = table.Column<int>(type: "int", nullable: true),
                    RenderingStarted = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RenderingCompleted = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LayoutType = table.Column<bool>(type: "bit", nullable: false),
                    RenderingSessionId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RenderSessionCompleted = table.Column<bool>(type: "bit", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StemId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LastChanged = table.Column<DateTime>(type: "datetime2", nullable: false),
                    SkeletonId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    Loaded = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EventId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ParsePayloadField = table.Column<bool>(type: "bit", nullable: false),
                    Started = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LrpId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Environment = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Completed = table.Column<int>(type: "int", nullable: true),
                    RenderReady = table.Column<bool>(type: "bit", nullable: false),
                    FrameReady = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    WidgetName = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is named PK_LayoutParams and covers only LayoutParamId.
                    // Because of this, that column must stay non-nullable and unique.
                    table.PrimaryKey("PK_LayoutParams", x => x.LayoutParamId);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all of its rows, so rolling back this migration loses any
            // stored layout data. Nothing in Up depends on another table, so the drop needs no
            // prior step.
            migrationBuilder.DropTable(
                name: "LayoutParams");
        }
    }
}
