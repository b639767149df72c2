/*
 * Creates the TrainerDokumente table, where each row records one stored file for a trainer: a
 * GridFsID reference, name, extension, keywords, info text, and creation and change timestamps.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))] [Migration("20250106115558_AddTrainerDokumente")]
    public partial class AddTrainerDokumente : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column is NOT NULL, so inserts must give empty strings, not null, for text
            // such as Keywords or Info. ID is an identity starting at 1 and stepping by 1.
            migrationBuilder.CreateTable(
                name: "TrainerDokumente",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    TrainerID = table.Column<int>(type: "int", nullable: false),
                    GridFsID = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Extension = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Keywords = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Info = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreationDateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ChangeDateTime = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TrainerDokumente", x => x.ID);
                    // TrainerID must match an existing Trainer.TeilnehmerID. No onDelete action is
                    // given, so the database rejects deleting a trainer that still has documents
                    // instead of cascading.
                    table.ForeignKey(
                        name: "FK_TrainerDokumente_Trainer_TrainerID",
                        column: x => x.TrainerID,
                        principalTable: "Trainer",
                        principalColumn: "TeilnehmerID");
                });

            // This is a non-unique index because one trainer may own many rows. It lets a lookup
            // of all documents for a trainer avoid a table scan.
            migrationBuilder.CreateIndex(
                name: "IX_TrainerDokumente_TrainerID",
                table: "TrainerDokumente",
                column: "TrainerID");
        }
    }
}
