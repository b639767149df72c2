/*
 * Adds an Entity Framework Core migration step that creates the QCLUB.VereinsdatenSportarten
 * table, where each row ties one Vereinsdaten record to one Sportarten record. Each row also holds
 * training-day and training-hour ranges and member counts by sex and age band. The [Migration]
 * attribute gives the ID that EF records in its history table, and [DbContext] binds the step to
 * QlDataContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore.Metadata;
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
        protected override void Up(MigrationBuilder m)
        {
            // ID is an identity column starting at 1 and rising by 1. Every other column except
            // MusterValue is NOT NULL, so each insert must supply a number. Mitgliederzahl_gesamt
            // is stored as its own value, and the table does not compute it from the per-group
            // counts.
            m.CreateTable(
                name: "VereinsdatenSportarten",
                schema: "QCLUB",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    VereinsdatenID = table.Column<int>(type: "int", nullable: false),
                    SportartID = table.Column<int>(type: "int", nullable: false),
                    Trainingstage_anzahl_von = table.Column<int>(type: "int", nullable: false),
                    Trainingstage_anzahl_bis = table.Column<int>(type: "int", nullable: false),
                    Trainingsstunden_anzahl_von = table.Column<int>(type: "int", nullable: false),
                    Trainingsstunden_anzahl_bis = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_weiblich_U12 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_maennlich_U12 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_weiblich_U18 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_maennlich_U18 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_weiblich_U22 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_maennlich_U22 = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_weiblich = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_maennlich = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_divers = table.Column<int>(type: "int", nullable: false),
                    Mitgliederzahl_gesamt = table.Column<int>(type: "int", nullable: false),
                    MusterValue = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The surrogate ID is the only key, so the same club and sport pair can appear
                    // in more than one row.
                    table.PrimaryKey("PK_VereinsdatenSportarten", x => x.ID);
                    // The Sportarten table must already exist when this runs. Deleting a sport
                    // deletes its rows here, and changes to its ID are not passed on.
                    table.ForeignKey(
                        name: "FK_VereinsdatenSportarten_Sportarten_SportartID",
                        column: x => x.SportartID,
                        principalTable: "Sportarten",
                        principalColumn: "ID",
                        principalSchema: "QCLUB",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Vereinsdaten row also removes its rows here, so a row disappears
                    // if either of its two parents is deleted.
                    table.ForeignKey(
                        name: "FK_VereinsdatenSportarten_Vereinsdaten_VereinsdatenID",
                        column: x => x.VereinsdatenID,
                        principalTable: "Vereinsdaten",
                        principalColumn: "ID",
                        principalSchema: "QCLUB",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
