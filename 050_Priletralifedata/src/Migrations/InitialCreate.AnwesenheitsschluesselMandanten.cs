/*
 * Creates, in the upward step of an Entity Framework Core migration, the
 * AnwesenheitsschluesselMandanten table, which links rows of ZALLELIO.Anwesenheitsschluessel to
 * QBASE.Mandanten together with five boolean flags. Both referenced tables must already exist when
 * the foreign keys are built.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.Persistence.Context;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is given, so the table is created in the context's default
            // schema, unlike its two principal tables.
            migrationBuilder.CreateTable(
                name: "AnwesenheitsschluesselMandanten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: true),
                    FAI_AN_AB = table.Column<bool>(type: "bit", nullable: false),
                    FAI_HO_PU = table.Column<bool>(type: "bit", nullable: false),
                    FAI_PA_HO = table.Column<bool>(type: "bit", nullable: false),
                    FAI_PA_PU = table.Column<bool>(type: "bit", nullable: false),
                    AnwesenheitsschluesselID = table.Column<int>(type: "int", nullable: true),
                    AL = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // ID is also a foreign key below, so each row shares its key with exactly one
                    // Anwesenheitsschluessel row.
                    table.PrimaryKey("PK_AnwesenheitsschluesselMandanten", x => x.ID);
                    // This optional reference uses the database default delete action, so deleting
                    // a referenced key is refused while rows still point at it.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMandanten_Anwesenheitsschluessel_AnwesenheitsschluesselID",
                        column: x => x.AnwesenheitsschluesselID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID");
                    // Cascade means deleting Anwesenheitsschluessel row 5 also deletes the row
                    // here whose ID is 5.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMandanten_Anwesenheitsschluessel_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Anwesenheitsschluessel",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // MandantID is nullable, so a row need not belong to a Mandant.
                    table.ForeignKey(
                        name: "FK_AnwesenheitsschluesselMandanten_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID");
                });
        }
    }
}
