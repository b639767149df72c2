/*
 * Creates and removes the EntryCategories table as one Entity Framework Core migration step. Up
 * builds the table, links each row to a row of QBASE.Mandanten through MandantID, and then indexes
 * that column. Down reverses this by dropping the table, so QBASE.Mandanten must already exist
 * before Up runs.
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
            // Non-null columns get defaults for inserts that leave them out: MinDauer becomes
            // 0001-01-01 at offset zero (DateTimeOffset.MinValue), AlarmMinuten becomes 0 and
            // MandantID becomes 1. A MandantID of 1 only passes the foreign key if a Mandanten row
            // with ID 1 exists.
            migrationBuilder.CreateTable(
                name: "EntryCategories",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false),
                    Kommentar = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    MinDauer = table.Column<DateTimeOffset>(
                        type: "datetimeoffset",
                        precision: 7,
                        nullable: false,
                        defaultValue: new DateTimeOffset(new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified), TimeSpan.Zero), // 0001-01-01T00:00:00.0000000+00:00
                        comment: "Planungsdauer in Minuten bzw. Dauer bei gleichförmigen LPs"),
                    AlarmMinuten = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    Gruppe = table.Column<bool>(type: "bit", nullable: true),
                    Kontaktkategorie = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    DokumentrellerName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MandantID = table.Column<long>(type: "bigint", nullable: false, defaultValue: 1L)
                },
                constraints: table =>
                {
                    // ID alone forms the key, so a second row with the same ID is rejected.
                    table.PrimaryKey("PK_EntryCategories", x => x.ID);
                    // With cascade delete, removing a Mandanten row also deletes every category
                    // that points to it.
                    table.ForeignKey(
                        name: "FK_EntryCategories_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });

            // The index serves lookups by MandantID, including the row searches that cascading
            // deletes perform.
            migrationBuilder.CreateIndex(
                name: "IX_EntryCategories_MandantID",
                table: "EntryCategories",
                column: "MandantID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its key, foreign key and index, and all stored
            // categories are lost.
            migrationBuilder.DropTable(
                name: "EntryCategories");
        }
    }
}
