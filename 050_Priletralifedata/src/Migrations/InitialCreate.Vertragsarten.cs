/*
 * Creates the Vertragsarten table as an EF Core migration step: each row has a database-generated
 * key, a required link to a Mandanten row, lock, creation, change and deletion tracking columns,
 * and a free-form Code.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

// <summary>
//   The init create.
// </summary>
namespace Priletra.life.data.Migrations
{
    using Infrastructure;

    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is an identity column that starts at 1 and rises by 1. Every user column holds at
            // most four characters. Only the creation date and user are required, so an insert
            // must supply them, while the lock, change and deletion details may stay null.
            migrationBuilder.CreateTable(
                name: "Vertragsarten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    sperrSign = table.Column<bool>(type: "bit", nullable: false),
                    sperrDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    sperrUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    erfDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    erfUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    mutDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    mutUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    loeSign = table.Column<bool>(type: "bit", nullable: false),
                    loeDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    loeUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    loeDocu = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    chgFlag = table.Column<int>(type: "int", nullable: true),
                    delFlag = table.Column<int>(type: "int", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key uses only the identity column, so no other column, Code included, is
                    // made unique here.
                    table.PrimaryKey("PK_Vertragsarten", x => x.ID);
                    // MandantID cannot be null, so each row must point to an existing
                    // QBASE.Mandanten row. With cascade, deleting that Mandant also deletes its
                    // Vertragsarten rows.
                    table.ForeignKey(
                        name: "FK_Vertragsarten_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
