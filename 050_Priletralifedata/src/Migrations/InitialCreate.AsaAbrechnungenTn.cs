/*
 * Creates the EMAW.AsaAbrechnungenTn table when the InitialCreate migration is applied. Each row
 * joins one AsaAbrechnungen row to one QBASE.Teilnahmeverlauf row, and can also point to up to two
 * Ereignisse rows.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only AbrechnungId and TnvId are required. The two event columns may be null, so a
            // row can exist before any event is linked. Id is an identity column that starts at 1
            // and steps by 1.
            migrationBuilder.CreateTable(
                name: "AsaAbrechnungenTn",
                schema: "EMAW",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AbrechnungId = table.Column<int>(type: "int", nullable: false),
                    TnvId = table.Column<int>(type: "int", nullable: false),
                    AufforderungEreignisId = table.Column<int>(type: "int", nullable: true),
                    AntwortEreignisId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AsaAbrechnungenTn", x => x.Id);
                    // Cascade means that deleting an AsaAbrechnungen row also deletes every row
                    // here that references it.
                    table.ForeignKey(
                        name: "FK_AsaAbrechnungenTn_AsaAbrechnungen_AbrechnungId",
                        column: x => x.AbrechnungId,
                        principalSchema: "EMAW",
                        principalTable: "AsaAbrechnungen",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the default NoAction applies. An event cannot be
                    // deleted while this column still references it.
                    table.ForeignKey(
                        name: "FK_AsaAbrechnungenTn_Ereignisse_AntwortEreignisId",
                        column: x => x.AntwortEreignisId,
                        principalSchema: "EMAW",
                        principalTable: "Ereignisse",
                        principalColumn: "EreignisID");
                    // This also uses NoAction, the same as the AntwortEreignisId key.
                    table.ForeignKey(
                        name: "FK_AsaAbrechnungenTn_Ereignisse_AufforderungEreignisId",
                        column: x => x.AufforderungEreignisId,
                        principalSchema: "EMAW",
                        principalTable: "Ereignisse",
                        principalColumn: "EreignisID");
                    // This key crosses into the QBASE schema. QBASE.Teilnahmeverlauf and its ID
                    // column must already exist when this runs.
                    table.ForeignKey(
                        name: "FK_AsaAbrechnungenTn_Teilnahmeverlauf_TnvId",
                        column: x => x.TnvId,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID");
                });
        }
    }
}

#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
