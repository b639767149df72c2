/*
 * Creates two tables when the migration is applied: Kompetenzen, with a database-generated key and
 * a required reference to a Mandanten row, and Kontakte, whose key is itself a reference to a
 * FirmenBase row and which also references Mandanten. Neither table names a schema, so both go to
 * the default schema, while the referenced tables sit in QBASE and must already exist when these
 * statements run.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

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
            // Identity seed 1 and increment 1: the first inserted row gets ID 1, the next gets 2,
            // and so on.
            migrationBuilder.CreateTable(
                name: "Kompetenzen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Kompetenzen", x => x.ID);
                    // With NoAction, the database rejects deleting a Mandanten row that still has
                    // Kompetenzen, rather than removing them.
                    table.ForeignKey(
                        name: "FK_Kompetenzen_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });

            // Kontakte.ID has no identity annotation, so every insert must supply an ID that
            // already exists in FirmenBase.
            migrationBuilder.CreateTable(
                name: "Kontakte",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    MandantenId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Kontakte", x => x.ID);
                    // The primary key is also this foreign key, so each Kontakte row shares its ID
                    // with exactly one FirmenBase row and is deleted with it.
                    table.ForeignKey(
                        name: "FK_Kontakte_FirmenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Unlike Kompetenzen, this uses Cascade, so deleting a Mandanten row also
                    // deletes its Kontakte.
                    table.ForeignKey(
                        name: "FK_Kontakte_Mandanten_MandantenId",
                        column: x => x.MandantenId,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
