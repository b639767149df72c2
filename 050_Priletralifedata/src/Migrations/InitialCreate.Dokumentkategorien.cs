/*
 * Creates the Dokumentkategorien table with an auto-numbered key and a required link to the
 * QBASE.Mandanten table when the migration is applied, and drops that table again when it is
 * reverted.
 */
#pragma warning disable CA1505
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given, so the table lands in the connection's default schema;
            // MandantenId is a tinyint so it can match the referenced Mandanten.ID column, and the
            // identity annotation numbers rows from 1 in steps of 1.
            migrationBuilder.CreateTable(
                name: "Dokumentkategorien",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantenId = table.Column<byte>(type: "tinyint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Bemerkungen = table.Column<string>(type: "ntext", nullable: true),
                    Zusatztext = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    GültigAb = table.Column<DateOnly>(type: "date", nullable: true),
                    GültigBis = table.Column<DateOnly>(type: "date", nullable: true),
                    Merkmale = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LastUser = table.Column<string>(type: "char(4)", fixedLength: true, maxLength: 4, nullable: false),
                    LastChange = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsMarkedDeleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dokumentkategorien", x => x.ID);
                    // QBASE.Mandanten must already exist when this runs; with no onDelete given
                    // the key uses no action, so deleting a Mandant that still has categories is
                    // rejected.
                    table.ForeignKey(
                        name: "FK_Dokumentkategorien_Mandanten_MandantenId",
                        column: x => x.MandantenId,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID");
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes all stored categories along with its primary and foreign
            // keys.
            migrationBuilder.DropTable(
                name: "Dokumentkategorien");
        }
    }
}
