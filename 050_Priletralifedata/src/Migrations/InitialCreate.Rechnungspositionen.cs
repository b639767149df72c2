/*
 * Creates the Rechnungspositionen table for invoice line items. Each row must belong to a row in
 * QCASH.Rechnungen and may point to a product in QBASE.Produkte and a tax type in
 * QCASH.Steuerarten. Those three tables must already exist when Up runs, because the foreign keys
 * reference them.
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
            // No schema is passed, so the table lands in the default schema while its parents live
            // in QBASE and QCASH. The identity seed and step "1, 1" number rows 1, 2, 3 and so on.
            // Einzelpreis is stored as double-precision float, but Steuersatz is single-precision
            // real.
            migrationBuilder.CreateTable(
                name: "Rechnungspositionen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QBASE = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    QDESIGN = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QDESIGN_LANG = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QCASH = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Menge = table.Column<int>(type: "int", nullable: true),
                    Einzelpreis = table.Column<double>(type: "float", nullable: true),
                    Steuersatz = table.Column<float>(type: "real", nullable: true),
                    ProduktID = table.Column<int>(type: "int", nullable: true),
                    SteuerartID = table.Column<int>(type: "int", nullable: true),
                    RechnungID = table.Column<int>(type: "int", nullable: false),
                    RowIndex = table.Column<int>(type: "int", nullable: true),
                    Hide = table.Column<bool>(type: "bit", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key; no other columns are indexed or unique here.
                    table.PrimaryKey("PK_Rechnungspositionen", x => x.ID);
                    // ProduktID is nullable, so a line may have no product. Without onDelete the
                    // action is NoAction, so SQL Server rejects deleting a product still
                    // referenced by a line.
                    table.ForeignKey(
                        name: "FK_Rechnungspositionen_Produkte_ProduktID",
                        column: x => x.ProduktID,
                        principalTable: "Produkte",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // RechnungID is the only non-nullable reference, and Cascade removes all of an
                    // invoice's lines when that invoice row is deleted.
                    table.ForeignKey(
                        name: "FK_Rechnungspositionen_Rechnungen_RechnungID",
                        column: x => x.RechnungID,
                        principalTable: "Rechnungen",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                    // This key is nullable with NoAction like the product link, so a tax type
                    // cannot be deleted while lines use it.
                    table.ForeignKey(
                        name: "FK_Rechnungspositionen_Steuerarten_SteuerartID",
                        column: x => x.SteuerartID,
                        principalTable: "Steuerarten",
                        principalColumn: "ID",
                        principalSchema: "QCASH");
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
