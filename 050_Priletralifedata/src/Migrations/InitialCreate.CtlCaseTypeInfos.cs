/*
 * Defines an Entity Framework Core migration step that creates the CtlCaseTypeInfos table, with
 * display flags, a hierarchy position, audit and commit columns and an optional link to a case
 * type. Up builds the table, its key, its foreign key and an index on that key's column. Down
 * removes the table again.
 */
using System;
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
            // Only UpdateDateTime and UpdateUserId are required among the audit columns, so a row
            // cannot be saved without them. User id columns hold at most 4 characters, except
            // CommitUserId, which allows 50.
            migrationBuilder.CreateTable(
                name: "CtlCaseTypeInfos",
                columns: table => new
                {
                    CaseTypeInfoId = table.Column<int>(type: "int", nullable: false),
                    HierarchyPosition = table.Column<int>(type: "int", nullable: false),
                    ShowOnBoard = table.Column<double>(type: "float", nullable: false),
                    ShowInStages = table.Column<bool>(type: "bit", nullable: false),
                    ShowOverDue = table.Column<bool>(type: "bit", nullable: false),
                    ShowOutCome = table.Column<bool>(type: "bit", nullable: false),
                    ShowDateOut = table.Column<bool>(type: "bit", nullable: false),
                    CreateDateTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreateUserId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdateUserId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    StartDateTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StartUserId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Commit = table.Column<bool>(type: "bit", nullable: false),
                    CommitDateTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    EndUserId = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    CommitUserId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    TypeId = table.Column<int>(type: "int", nullable: true),
                    Commentary = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // No identity annotation is set on CaseTypeInfoId, so the key value has to
                    // come with each inserted row.
                    table.PrimaryKey("PK_CtlCaseTypeInfos", x => x.CaseTypeInfoId);
                    // TypeId is nullable, so a row may have no case type. CTL_CaseType with column
                    // CT_CaseTypeId must already exist when this runs. No delete action is given,
                    // so EF's default NoAction applies and a referenced case type cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_CtlCaseTypeInfos_CTL_CaseType_TypeId",
                        column: x => x.TypeId,
                        principalTable: "CTL_CaseType",
                        principalColumn: "CT_CaseTypeId");
                });

            // Non-unique index on the foreign key column, so many rows may share one TypeId.
            migrationBuilder.CreateIndex(
                name: "IX_CtlCaseTypeInfos_TypeId",
                table: "CtlCaseTypeInfos",
                column: "TypeId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its key, foreign key, index and all stored rows.
            migrationBuilder.DropTable(
                name: "CtlCaseTypeInfos");
        }
    }
}
