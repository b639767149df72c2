/*
 * Adds, within the Up step of the InitialCreate migration, a TransaktionenMeldungen table that
 * stores result records for a transaction and ties each record to a row in Transaktionen.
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
            // ID is numbered by SQL Server starting at 1 and rising by 1. Ereignis allows up to
            // 250 characters, KassennummerNr up to 100, and BelegArt has no length limit.
            migrationBuilder.CreateTable(
                name: "TransaktionenMeldungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    TransaktionID = table.Column<int>(type: "int", nullable: false),
                    Ereignis = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    BelegArt = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MyMeldungID = table.Column<long>(type: "bigint", nullable: false),
                    KassennummerNr = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Erfolgreich = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransaktionenMeldungen", x => x.ID);
                    // TransaktionID is not nullable, so every record must point to an existing
                    // Transaktionen row in schema BAMF. Cascade means deleting that transaction
                    // also deletes its records.
                    table.ForeignKey(
                        name: "FK_TransaktionenMeldungen_Transaktionen_TransaktionID",
                        column: x => x.TransaktionID,
                        principalTable: "Transaktionen",
                        principalColumn: "ID",
                        principalSchema: "BAMF",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
