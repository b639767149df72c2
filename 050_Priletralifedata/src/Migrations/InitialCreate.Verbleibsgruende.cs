/*
 * Creates the Verbleibsgruende table as part of the InitialCreate migration's Up step. It has an
 * identity integer key, text fields, a required Resultat value and four nullable foreign-key
 * columns pointing into tables of the QBASE schema, while the new table itself is created in the
 * default schema.
 */
#nullable disable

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
            // No column has a default value, so every insert must supply Resultat, while the text
            // and key columns may stay NULL. The identity annotation has SQL Server number IDs
            // from 1 in steps of 1, so the first three rows get 1, 2 and 3.
            migrationBuilder.CreateTable(
                name: "Verbleibsgruende",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Text = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    KurzText = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Resultat = table.Column<int>(type: "int", nullable: false),
                    AuftragID = table.Column<int>(type: "int", nullable: true),
                    AuftragstypID = table.Column<int>(type: "int", nullable: true),
                    MandantID = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true),
                    AbschnittID = table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Verbleibsgruende", x => x.ID);
                    // No onDelete is given, so this and each following foreign key uses NoAction:
                    // deleting a referenced QBASE row fails while a Verbleibsgruende row still
                    // points to it. AbschnittID is an nvarchar(12) key, so it must match the type
                    // of AuftraegeStufen.ID.
                    table.ForeignKey(
                        name: "FK_Verbleibsgruende_AuftraegeStufen_AbschnittID",
                        column: x => x.AbschnittID,
                        principalTable: "AuftraegeStufen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    table.ForeignKey(
                        name: "FK_Verbleibsgruende_AuftraegeTypen_AuftragstypID",
                        column: x => x.AuftragstypID,
                        principalTable: "AuftraegeTypen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // AuftragID and AuftragstypID are both nullable, so a row may reference an
                    // order, an order type, both or neither.
                    table.ForeignKey(
                        name: "FK_Verbleibsgruende_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // MandantID is likewise an nvarchar(12) string key matching Mandanten.ID, and
                    // a NULL value leaves the row unlinked.
                    table.ForeignKey(
                        name: "FK_Verbleibsgruende_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
