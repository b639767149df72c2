/*
 * Adds client, function and client-address tables to a SQL Server database, and removes them again
 * on revert. Up creates the two independent tables first. It then creates the address table, whose
 * foreign keys point at both of them, and adds an index on each foreign key column. Down drops the
 * tables in the opposite dependency order, so the table holding the foreign keys goes first.
 * Entity Framework Core runs Up when the migration is applied and Down when it is reverted.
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
            // CL_id is an identity column seeded at 1 and stepping by 1, so the database assigns
            // 1, 2, 3 and so on, and inserts must not supply it. The audit and soft-delete columns
            // are plain data, and nothing here filters out rows whose CL_Deleted is set.
            migrationBuilder.CreateTable(
                name: "QlClient",
                columns: table => new
                {
                    CL_id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CL_Name = table.Column<string>(type: "nvarchar(255)", nullable: false),
                    CL_IsActive = table.Column<bool>(type: "bit", nullable: false),
                    CL_Created = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CL_CreatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CL_Updated = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CL_UpdatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CL_Deleted = table.Column<bool>(type: "bit", nullable: false),
                    CL_DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CL_DeletedAt = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // CL_id is the principal key that QlClientAddress.CL_id refers to, so this
                    // table has to exist before that one is created.
                    table.PrimaryKey("PK_QlClient", x => x.CL_id);
                });

            // FN_id has no identity annotation, unlike CL_id. Every insert into QlFunc must
            // therefore supply its own key value, and the primary key rejects a duplicate.
            migrationBuilder.CreateTable(
                name: "QlFunc",
                columns: table => new
                {
                    FN_id = table.Column<int>(type: "int", nullable: false),
                    FN_Name = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    FN_IsActive = table.Column<bool>(type: "bit", nullable: true),
                    FN_Action = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FN_IsPersisted = table.Column<bool>(type: "bit", nullable: true),
                    FN_IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    FN_Created = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FN_EntityState = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    FN_CreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FN_CreatedBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    FN_UpdatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FN_UpdatedBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    FN_Deleted = table.Column<bool>(type: "bit", nullable: false),
                    FN_DeletedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FN_DeletedBy = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    FN_Code = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    FN_DeleteAt = table.Column<int>(type: "int", nullable: true),
                    FN_Description = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QlFunc", x => x.FN_id);
                });

            // This table is created last because both of its foreign key constraints need QlClient
            // and QlFunc to exist already.
            migrationBuilder.CreateTable(
                name: "QlClientAddress",
                columns: table => new
                {
                    CLA_id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CL_id = table.Column<int>(type: "int", nullable: false),
                    FN_id = table.Column<int>(type: "int", nullable: false),
                    CLA_IsActive = table.Column<bool>(type: "bit", nullable: false),
                    CLA_Created = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CLA_CreatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CLA_Updated = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CLA_UpdatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CLA_Deleted = table.Column<bool>(type: "bit", nullable: false),
                    CLA_DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CLA_DeletedAt = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QlClientAddress", x => x.CLA_id);
                    // Cascade means that physically deleting a client row also removes every
                    // address row that points at it. Setting CL_Deleted to true removes nothing.
                    table.ForeignKey(
                        name: "FK_QlClientAddress_QlClient_CL_id",
                        column: x => x.CL_id,
                        principalTable: "QlClient",
                        principalColumn: "CL_id",
                        onDelete: ReferentialAction.Cascade);
                    // QlFunc rows cascade the same way, so deleting one function row removes its
                    // address rows even when they belong to different clients.
                    table.ForeignKey(
                        name: "FK_QlClientAddress_QlFunc_FN_id",
                        column: x => x.FN_id,
                        principalTable: "QlFunc",
                        principalColumn: "FN_id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server does not index foreign key columns on its own, so these indexes speed up
            // address lookups by client and the searches that cascading deletes make. They are not
            // unique, so the same pair of CL_id and FN_id may appear many times.
            migrationBuilder.CreateIndex(
                name: "IX_QlClientAddress_CL_id",
                table: "QlClientAddress",
                column: "CL_id");

            migrationBuilder.CreateIndex(
                name: "IX_QlClientAddress_FN_id",
                table: "QlClientAddress",
                column: "FN_id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The address table is dropped first because its foreign keys reference both other
            // tables. Dropping either principal table while those constraints exist would fail.
            migrationBuilder.DropTable(
                name: "QlClientAddress");

            migrationBuilder.DropTable(
                name: "QlClient");

            // Once the address table is gone, QlClient and QlFunc depend on nothing, so the order
            // of these two drops does not matter.
            migrationBuilder.DropTable(
                name: "QlFunc");
        }
    }
}
