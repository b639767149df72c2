#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The table is created without a schema argument, so it lands in the connection's
            // default schema, while both principal tables are referenced in SELTANIA.
            migrationBuilder.CreateTable(
                name: "PriletraAktivierungsnummernDbReg",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AktivierungsnummerKuenstlich = table.Column<int>(type: "int", nullable: false),
                    Erstelldatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Geändert = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GeaendertDurch = table.Column<int>(type: "int", nullable: true),
                    ErstelltDurch = table.Column<int>(type: "int", nullable: true),
                    DatenbankID = table.Column<int>(type: "int", nullable: true),
                    ArbeitsplatzID = table.Column<int>(type: "int", nullable: true),
                    AktivierungsnummerID = table.Column<int>(type: "int", nullable: true),
                    Aktiv = table.Column<int>(type: "int", nullable: true),
                    AktivierungsnummerEvENV = table.Column<int>(type: "int", nullable: true),
                    AktivierungsnummerOrgID = table.Column<int>(type: "int", nullable: true),
                    Deaktiviert = table.Column<int>(type: "int", nullable: true),
                    Gesperrt = table.Column<int>(type: "int", nullable: true),
                    InstallationsortID = table.Column<int>(type: "int", nullable: true),
                    Key_ENV = table.Column<int>(type: "int", nullable: true),
                    Released = table.Column<int>(type: "int", nullable: true),
                    VertragID = table.Column<int>(type: "int", nullable: true),
                    Requested = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // ID is an identity column starting at 1 and stepping by 1, so inserts must
                    // not supply it; this key is the only uniqueness rule here, so the same
                    // activation number, database and workstation can be registered more than
                    // once.
                    table.PrimaryKey("PK_PriletraAktivierungsnummernDbReg", x => x.ID);
                    // AktivierungsnummerID is nullable, so a row may exist without an activation
                    // number; when one is set, deleting that activation number in the SELTANIA
                    // schema also deletes its registrations.
                    table.ForeignKey(
                        name: "FK_PriletraAktivierungsnummernDbReg_PriletraAktivierungsnummern_AktivierungsnummerID",
                        column: x => x.AktivierungsnummerID,
                        principalSchema: "SELTANIA",
                        principalTable: "PriletraAktivierungsnummern",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a contract database in the SELTANIA schema cascades to every
                    // registration pointing at it; rows with a null DatenbankID are unaffected.
                    table.ForeignKey(
                        name: "FK_PriletraAktivierungsnummernDbReg_PriletraVerträgeDatenbanken_DatenbankID",
                        column: x => x.DatenbankID,
                        principalSchema: "SELTANIA",
                        principalTable: "PriletraVerträgeDatenbanken",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
