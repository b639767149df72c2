/*
 * Applying this migration creates the VorgängeKontaktarten table, in which each row belongs to one
 * Mandanten row through a required foreign key. Points in time are stored in two columns each: a
 * datetime2 date and a string of at most four characters for the time. Creation and change dates,
 * the start of validity and the time strings that go with them may be null, but the end of
 * validity (GültigBisDatum and GültigBisTime) is required.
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
            // No schema is passed, so the table goes into the database's default schema, while the
            // referenced Mandanten table is in QBASE; ID is an identity column starting at 1 and
            // increasing by 1.
            migrationBuilder.CreateTable(
                name: "VorgängeKontaktarten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Bezeichnung = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Nummerierung = table.Column<bool>(type: "bit", nullable: false),
                    GültigVonDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GültigVonTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    GültigBisDatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    GültigBisTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    AngelegtDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AngelegtTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Inaktiv = table.Column<bool>(type: "bit", nullable: false),
                    GeändertDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GeändertTime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Kürzel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Sortierung = table.Column<int>(type: "int", nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    Locking = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VorgängeKontaktarten", x => x.ID);
                    // Because MandantID is non-nullable, each row needs an existing
                    // QBASE.Mandanten ID, and that table must already exist when this runs.
                    // Cascade means deleting a Mandanten row also deletes its rows here.
                    table.ForeignKey(
                        name: "FK_VorgängeKontaktarten_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
