/*
 * Creates two tables in the default schema: TextbausteinfilterReg, which links Textbausteine rows
 * to Textbausteinfilter rows, and BetriebeAusbildungsberufe, which holds named filter entries tied
 * to a Betriebe row. The foreign keys point into the QBASE and FILTER schemas, so those schemas
 * and their referenced tables must exist before Up runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each row pairs one Textbausteine row with one Textbausteinfilter row. Both keys are
        // nullable, so a row may leave either side unset; a null key is not checked against its
        // principal table.
        migrationBuilder.CreateTable(
            name: "TextbausteinfilterReg",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                TextbausteineID = table.Column<int>(type: "int", nullable: true),
                TextbausteinfilterID = table.Column<int>(type: "int", nullable: true)
            },
            constraints: table =>
            {
                // ID is an identity column seeded at 1 with step 1, so the database assigns it and
                // inserts leave it out.
                table.PrimaryKey("PK_TextbausteinfilterReg", x => x.ID);
                // With Cascade, deleting a Textbausteine row also deletes every link row that
                // points to it.
                table.ForeignKey(
                    name: "FK_TextbausteinfilterReg_Textbausteine_TextbausteineID",
                    column: x => x.TextbausteineID,
                    principalSchema: "QBASE",
                    principalTable: "Textbausteine",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a Textbausteinfilter row likewise removes its link rows.
                table.ForeignKey(
                    name: "FK_TextbausteinfilterReg_Textbausteinfilter_TextbausteinfilterID",
                    column: x => x.TextbausteinfilterID,
                    principalSchema: "FILTER",
                    principalTable: "Textbausteinfilter",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });

        // FILTERURL and IDARRAY are the only required data columns. FILTERURL is capped at 255
        // characters, and FILTERNAME at 20.
        migrationBuilder.CreateTable(
            name: "BetriebeAusbildungsberufe",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                FILTERURL = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                FILTERNAME = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                BetriebID = table.Column<int>(type: "int", nullable: true),
                TextbausteinfilterID = table.Column<int>(type: "int", nullable: true),
                TEXTMAIL = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                BESCHREIBUNG = table.Column<string>(type: "nvarchar(max)", nullable: true),
                IDARRAY = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_BetriebeAusbildungsberufe", x => x.ID);
                // Deleting a Betriebe row cascades to all of its BetriebeAusbildungsberufe rows.
                table.ForeignKey(
                    name: "FK_BetriebeAusbildungsberufe_Betriebe_BetriebID",
                    column: x => x.BetriebID,
                    principalSchema: "QBASE",
                    principalTable: "Betriebe",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
