/*
 * Defines the Entity Framework Core migration step that creates the ZeiterfassungskontoBuchungen
 * table, with typed columns, a primary key on ID and two foreign keys into tables of the QBASE
 * schema. The Migration attribute's identifier places this step in the ordered migration history
 * of QlDataContext, and Up runs when the migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life;
using Priletra.life.data.Model;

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
            // Only ID, KontoID, ArtID and Status are required; every other column accepts NULL,
            // and Kuerzel and Groupname are capped at 50 and 200 characters.
            migrationBuilder.CreateTable(
                name: "ZeiterfassungskontoBuchungen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    KontoID = table.Column<int>(type: "int", nullable: false),
                    ArtID = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    DTBuchung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Menge = table.Column<double>(type: "float", nullable: true),
                    Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ModifiedID = table.Column<long>(type: "bigint", nullable: true),
                    Kuerzel = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Ueberstunden = table.Column<double>(type: "float", nullable: true),
                    Groupname = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true)
                },
                constraints: table =>
                {
                    // Each booking is identified by ID alone, so no two rows may share an ID
                    // value.
                    table.PrimaryKey("PK_ZeiterfassungskontoBuchungen", x => x.ID);
                    // ArtID must match an existing ID in QBASE.Zeiterfassungsarten; with Cascade,
                    // deleting that row also deletes every booking that refers to it.
                    table.ForeignKey(
                        name: "FK_ZeiterfassungskontoBuchungen_Zeiterfassungsarten_ArtID",
                        column: x => x.ArtID,
                        principalSchema: "QBASE",
                        principalTable: "Zeiterfassungsarten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // KontoID must match an existing ID in QBASE.Zeiterfassungskonten; with
                    // Cascade, deleting an account row also removes all of its bookings.
                    table.ForeignKey(
                        name: "FK_ZeiterfassungskontoBuchungen_Zeiterfassungskonten_KontoID",
                        column: x => x.KontoID,
                        principalSchema: "QBASE",
                        principalTable: "Zeiterfassungskonten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
