/*
 * Defines an Entity Framework Core migration against SQL Server for the FrontRecords table. Up
 * creates the table with its columns and a two-column primary key, and Down removes it again, so
 * applying Down after Up returns the schema to its earlier state.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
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
            // Id is an identity column with seed 1 and increment 1, so SQL Server assigns 1, 2, 3
            // on insert. The decimal(18,0) columns have scale 0 and keep whole numbers only. The
            // nvarchar(4) columns hold at most four characters. Inserts must supply the
            // non-nullable columns: BluePrintId, PassiveNote, AccepatanceGivenByUser,
            // LiabilityCreatedDate, LiabilityPreparationTime and ApprovalPrerequisite.
            migrationBuilder.CreateTable(
                name: "FrontRecords",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BluePrintId = table.Column<int>(type: "int", nullable: false),
                    CurrencyId = table.Column<int>(type: "int", nullable: true),
                    StepsToLiability = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    StepsToPassive = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    LiabilityAmount = table.Column<decimal>(type: "decimal(18,0)", nullable: true),
                    PassiveAmount = table.Column<decimal>(type: "decimal(18,0)", nullable: true),
                    LiabilityNote = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PassiveNote = table.Column<int>(type: "int", nullable: false),
                    PassiveTaskId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AccepatanceGivenByUser = table.Column<bool>(type: "bit", nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PassiveCreatedDate = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LiabilityCreatedDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LiabilityPreparationTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    PassivePreparationTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LiabilityTaskId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ApprovalPrerequisite = table.Column<bool>(type: "bit", nullable: false),
                    PassiveCreatedByUser = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LiabilityCreatedByUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    DescriptionCurrency = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    RadialCurrency = table.Column<int>(type: "int", nullable: true),
                    BluePrintNote = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers Id and BluePrintId in that order, so uniqueness is enforced
                    // on the pair, and any foreign key that references this table must name both
                    // columns.
                    table.PrimaryKey("PK_FrontRecords", x => new { x.Id, x.BluePrintId });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every row it holds, so rolling back this migration loses
            // all FrontRecords data.
            migrationBuilder.DropTable(
                name: "FrontRecords");
        }
    }
}
