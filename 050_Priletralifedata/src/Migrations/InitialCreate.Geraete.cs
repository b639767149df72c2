/*
 * Creates the "Geräte" table during this migration's Up step, with a GUID key and a required link
 * to a row in QBASE.Mandanten, then indexes that link column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given for this table, while the foreign key below names QBASE
            // explicitly.
            migrationBuilder.CreateTable(
                name: "Geräte",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    MandantenID = table.Column<int>(type: "int", nullable: false),
                },
                constraints: table =>
                {
                    // The ID column declares no default value, so every insert must supply its own
                    // GUID.
                    table.PrimaryKey("PK_Geräte", x => x.ID);
                    // Deleting a Mandanten row also deletes its Geräte rows. Changing a Mandanten
                    // ID that Geräte rows still reference is rejected.
                    table.ForeignKey(
                        name: "FK_Geräte_Mandanten_MandantenID",
                        column: x => x.MandantenID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });

            // The index is not unique, so one MandantenID can own many Geräte rows. It speeds
            // lookups by MandantenID, including the cascade delete.
            migrationBuilder.CreateIndex(name: "IX_Geräte_MandantenID", table: "Geräte", column: "MandantenID");
        }
    }
}
