/*
 * Creates the AnwesenheitTnTexte table when this migration is applied. Each row gets its own
 * identity key and points to one AnwesenheitTn row through three columns together, so text entries
 * are stored per participant, date and origin.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814
#pragma warning disable CA1861

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The ID column numbers rows from 1 in steps of 1. Only Notiz and VeranstaltungID may
            // be null.
            migrationBuilder.CreateTable(
                name: "AnwesenheitTnTexte",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    TagTeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: false),
                    TagDatum = table.Column<DateOnly>(type: "date", nullable: false),
                    TagHerkunft = table.Column<int>(type: "int", nullable: false),
                    TnStatusAnwesend = table.Column<bool>(type: "bit", nullable: false),
					TnUrsache_ID = table.Column<long>(type: "bigint", nullable: false),
                    Notiz = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VeranstaltungID = table.Column<long>(type: "bigint", nullable: true),
                    BeginnZeit = table.Column<ushort>(type: "smallint", nullable: false),
                    EndeZeit = table.Column<ushort>(type: "smallint", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key is ID alone, several text rows can refer to the same
                    // AnwesenheitTn row.
                    table.PrimaryKey("PK_AnwesenheitTnTexte", x => x.ID);
                    // Columns pair by position: TagTeilnahmeverlaufID with TeilnahmeverlaufID,
                    // TagDatum with Datum, and TagHerkunft with Herkunft. Deleting the referenced
                    // AnwesenheitTn row also deletes its text rows.
                    table.ForeignKey(
                        name: "FK_AnwesenheitTnTexte_AnwesenheitTn_TagTeilnahmeverlaufID_TagDatum_TagHerkunft",
                        columns: x => new { x.TagTeilnahmeverlaufID, x.TagDatum, x.TagHerkunft },
                        principalSchema: "ZALLELIO",
                        principalTable: "AnwesenheitTn",
                        principalColumns: new[] { "TeilnahmeverlaufID", "Datum", "Herkunft" },
                        onDelete: ReferentialAction.Cascade);
                });
        }
	}
}
