/*
 * Creates the Mandanten table in the default schema as an EF Core migration step, with one row per
 * company: its ID is both the primary key and a foreign key to QBASE.FirmenBase.ID. Running Up
 * requires FirmenBase to exist already, or creating the foreign key fails.
 */
using System;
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
            // ID has no identity annotation, so each insert must supply it, matching an existing
            // FirmenBase row; the nvarchar lengths of 200, 50 and 11 cap the stored text.
            migrationBuilder.CreateTable(
                name: "Mandanten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    Code = table.Column<int>(type: "int", nullable: true),
                    BezeichnungName1 = table.Column<int>(type: "int", nullable: true),
                    OldCost = table.Column<bool>(type: "bit", nullable: false),
                    Locked = table.Column<bool>(type: "bit", nullable: false),
                    MâApplicationPath = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    MâLastUpdate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MâRootdir = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    MâNotificationChanelKey = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    UsrAction = table.Column<bool>(type: "bit", nullable: true),
                    UsrTradeRegisterID = table.Column<string>(type: "nvarchar(11)", maxLength: 11, nullable: true),
                    UsrUSt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UsrUStNotRulingBefore = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UsrRichterskalaGGBa = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Because the key and the foreign key are the same column, each company has at
                    // most one Mandanten row.
                    table.PrimaryKey("PK_Mandanten", x => x.ID);
                    // Cascade means deleting a FirmenBase row also deletes its Mandanten row.
                    table.ForeignKey(
                        name: "FK_Mandanten_FirmenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
