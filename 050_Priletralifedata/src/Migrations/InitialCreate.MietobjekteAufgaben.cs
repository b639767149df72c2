/*
 * Defines the Up step of the InitialCreate migration that creates the MietobjekteAufgaben table.
 * The table has an identity key, an optional link to a rental object and an optional link to a
 * person. It also has thirteen nullable bigint and int column pairs, named QID2 to QID9 and QIDA
 * to QIDE. The two foreign keys point into the QRENT and QBASE schemas, so those referenced tables
 * must already exist when this statement runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
                        // No schema argument is passed here, unlike the two principal tables, so
                        // the table name is emitted without a schema qualifier. The "1, 1"
                        // identity annotation means seed 1 and step 1, so the first inserted row
                        // gets ID 1 and the next gets ID 2.
                        migrationBuilder.CreateTable(
                name: "MietobjekteAufgaben",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MietobjektRessourceID = table.Column<int>(type: "int", nullable: true),
                    PersonID = table.Column<int>(type: "int", nullable: true),
                    QID2 = table.Column<long>(type: "bigint", nullable: true),
                    QID2ID = table.Column<int>(type: "int", nullable: true),
                    QID3 = table.Column<long>(type: "bigint", nullable: true),
                    QID3ID = table.Column<int>(type: "int", nullable: true),
                    QID4 = table.Column<long>(type: "bigint", nullable: true),
                    QID4ID = table.Column<int>(type: "int", nullable: true),
                    QID5 = table.Column<long>(type: "bigint", nullable: true),
                    QID5ID = table.Column<int>(type: "int", nullable: true),
                    QID6 = table.Column<long>(type: "bigint", nullable: true),
                    QID6ID = table.Column<int>(type: "int", nullable: true),
                    QID7 = table.Column<long>(type: "bigint", nullable: true),
                    QID7ID = table.Column<int>(type: "int", nullable: true),
                    QID8 = table.Column<long>(type: "bigint", nullable: true),
                    QID8ID = table.Column<int>(type: "int", nullable: true),
                    QID9 = table.Column<long>(type: "bigint", nullable: true),
                    QID9ID = table.Column<int>(type: "int", nullable: true),
                    QIDA = table.Column<long>(type: "bigint", nullable: true),
                    QIDAID = table.Column<int>(type: "int", nullable: true),
                    QIDB = table.Column<long>(type: "bigint", nullable: true),
                    QIDBID = table.Column<int>(type: "int", nullable: true),
                    QIDC = table.Column<long>(type: "bigint", nullable: true),
                    QIDCID = table.Column<int>(type: "int", nullable: true),
                    QIDD = table.Column<long>(type: "bigint", nullable: true),
                    QIDDID = table.Column<int>(type: "int", nullable: true),
                    QIDE = table.Column<long>(type: "bigint", nullable: true),
                    QIDEID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key column, so every other column may stay null.
                    table.PrimaryKey("PK_MietobjekteAufgaben", x => x.ID);
                    // Cascade means that deleting a Mietobjekte row also deletes every task whose
                    // MietobjektRessourceID holds that row's RessourceID. Rows with a null
                    // MietobjektRessourceID are not checked against Mietobjekte at all.
                    table.ForeignKey(
                        name: "FK_MietobjekteAufgaben_Mietobjekte_MietobjektRessourceID",
                        column: x => x.MietobjektRessourceID,
                        principalSchema: "QRENT",
                        principalTable: "Mietobjekte",
                        principalColumn: "RessourceID",
                        onDelete: ReferentialAction.Cascade);
                    // Without an onDelete argument, EF Core uses NoAction here. Deleting a person
                    // who is still referenced by a task therefore fails unless PersonID is cleared
                    // first.
                    table.ForeignKey(
                        name: "FK_MietobjekteAufgaben_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                });

        }
    }
}
