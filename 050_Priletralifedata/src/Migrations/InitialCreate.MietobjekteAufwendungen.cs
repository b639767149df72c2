/*
 * Adds to the initial migration's Up step the creation of the MietobjekteAufwendungen table, whose
 * rows point to a QRENT.Mietobjekte row and, optionally, to a QCASH.Rechnungen row.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given, so the table lands in the default schema; OwnerID is nullable
            // and gets no foreign key, so the database does not check its values.
            migrationBuilder.CreateTable(
                name: "MietobjekteAufwendungen",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    MietobjektRessourceID = table.Column<long>(type: "bigint", nullable: false),
                    OwnerID = table.Column<long>(type: "bigint", nullable: true),
                    RechnungID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MietobjekteAufwendungen", x => x.ID);
                    // MietobjektRessourceID is required and cascades, so deleting a Mietobjekte
                    // row also deletes its rows here.
                    table.ForeignKey(
                        name: "FK_MietobjekteAufwendungen_Mietobjekte_MietobjektRessourceID",
                        column: x => x.MietobjektRessourceID,
                        principalSchema: "QRENT",
                        principalTable: "Mietobjekte",
                        principalColumn: "RessourceID",
                        onDelete: ReferentialAction.Cascade);
                    // NoAction blocks deleting a Rechnungen row still referenced here; rows with a
                    // null RechnungID reference nothing.
                    table.ForeignKey(
                        name: "FK_MietobjekteAufwendungen_Rechnungen_RechnungID",
                        column: x => x.RechnungID,
                        principalSchema: "QCASH",
                        principalTable: "Rechnungen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
