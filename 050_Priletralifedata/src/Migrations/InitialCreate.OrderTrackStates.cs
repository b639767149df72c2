/*
 * Defines the part of an Entity Framework Core migration that creates the OrderTrackStates table.
 * Up builds the table with an identity key, creates a nullable foreign key to OrderTrack.Id, and
 * indexes that column. Down reverses this by dropping the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence.Context;

#nullable disable

namespace Priletra.life.data.Migrations;

[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
/// <inheritdoc />
public partial class InitialCreate : Migration
{
/// <inheritdoc />
protected override void Up(MigrationBuilder migrationBuilder)
{
// Id is an identity column that starts at 1 and steps by 1, so inserts must not supply it. Name is
// the only required text column, with a limit of 200 characters.
migrationBuilder.CreateTable(
name: "OrderTrackStates",
columns: table => new
{
Id = table.Column<int>(type: "int", nullable: false)
.Annotation("SqlServer:Identity", "1, 1"),
IdX = table.Column<int>(type: "int", nullable: true),
OrderTrackId = table.Column<int>(type: "int", nullable: true),
Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
RegDt = table.Column<DateTime>(type: "datetime2", nullable: true),
ModDt = table.Column<DateTime>(type: "datetime2", nullable: true),
XLt = table.Column<int>(type: "int", nullable: true),
XLg = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
X = table.Column<int>(type: "int", nullable: false),
FA = table.Column<string>(type: "nvarchar(max)", nullable: true),
FFA = table.Column<bool>(type: "bit", nullable: false),
LA = table.Column<DateTime>(type: "datetime2", nullable: true),
FUId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
FUD = table.Column<DateTime>(type: "datetime2", nullable: false),
LUId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
LUD = table.Column<DateTime>(type: "datetime2", nullable: true),
RegUId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
Del = table.Column<bool>(type: "bit", nullable: false),
DelDt = table.Column<DateTime>(type: "datetime2", nullable: true),
ModUId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
SKey = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
T = table.Column<int>(type: "int", nullable: true),
XLd = table.Column<string>(type: "nvarchar(max)", nullable: true)
},
constraints: table =>
{
table.PrimaryKey("PK_OrderTrackStates", x => x.Id);
// OrderTrackId is nullable, so a state row can exist without a track. No onDelete action is given,
// so the database blocks deleting an OrderTrack that rows here still reference. The OrderTrack
// table must exist when this runs.
table.ForeignKey(
name: "FK_OrderTrackStates_OrderTrack_OrderTrackId",
column: x => x.OrderTrackId,
principalTable: "OrderTrack",
principalColumn: "Id");
});

// SQL Server does not index foreign key columns on its own. This index serves lookups and joins by
// track.
migrationBuilder.CreateIndex(
name: "IX_OrderTrackStates_OrderTrackId",
table: "OrderTrackStates",
column: "OrderTrackId");
}

/// <inheritdoc />
protected override void Down(MigrationBuilder migrationBuilder)
{
// Dropping the table also removes its key, foreign key, index and all stored rows.
migrationBuilder.DropTable(
name: "OrderTrackStates");
}
}
