/*
 * Creates, in the initial migration's Up step, a table of booking rows that each belong to one
 * required money-transfer list and one required Praktikum row, and optionally to a contact and a
 * participation-history row. The Addendum column is a nullable bigint with no foreign key, so the
 * database does not check its value.
 */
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
            // No schema is passed, so this table goes to the default schema while its principal
            // tables live in QCASH, QBASE and ZALLELIO, which must already exist.
            migrationBuilder.CreateTable(
                name: "GeldtransferlistenBuchungen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    TeilnehmerID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BuchungID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
                    GeldtransferlisteID = table.Column<long>(type: "bigint", nullable: false),
                    PraktikumID = table.Column<long>(type: "bigint", nullable: false),
                    KontaktID = table.Column<long>(type: "bigint", nullable: true),
                    TeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: true),
                    Addendum = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // No identity annotation is set on ID, so the database does not generate keys
                    // and every insert must supply a unique ID.
                    table.PrimaryKey("PK_GeldtransferlistenBuchungen", x => x.ID);
                    // Cascade means deleting a Geldtransferlisten row also deletes all of its
                    // booking rows.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenBuchungen_Geldtransferlisten_GeldtransferlisteID",
                        column: x => x.GeldtransferlisteID,
                        principalSchema: "QCASH",
                        principalTable: "Geldtransferlisten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // With no onDelete given, the builder's default of no action applies, so a
                    // contact still referenced here cannot be deleted; rows with a null KontaktID
                    // reference no contact at all.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenBuchungen_Kontakte_KontaktID",
                        column: x => x.KontaktID,
                        principalSchema: "QBASE",
                        principalTable: "Kontakte",
                        principalColumn: "ID");
                    // PraktikumID is required and uses no action, so a Praktikum with bookings
                    // cannot be deleted, and a cascade from a transfer list leaves the Praktikum
                    // row untouched.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenBuchungen_Praktika_PraktikumID",
                        column: x => x.PraktikumID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Praktika",
                        principalColumn: "ID");
                    // Like KontaktID, this key is optional and blocks deleting a referenced
                    // history row.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenBuchungen_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID");
                });
        }
    }
}
