/*
 * Creates the Konten table in the Up step of this migration, with integer ID, ErloesKontoNr and
 * AufwandKontoNr columns, an optional UstNr string and SteuerartID, and a required
 * WirtschaftsjahrID GUID. Both foreign keys point at tables in the QCASH schema, so Steuerarten
 * and Wirtschaftsjahre must already exist there when this runs.
 */
using System;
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
            // No schema is given, so Konten goes into the default schema, while its principal
            // tables are addressed in QCASH. ID carries no identity annotation, so inserts must
            // supply it.
            migrationBuilder.CreateTable(
                name: "Konten",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    ErloesKontoNr = table.Column<int>(type: "int", nullable: false),
                    AufwandKontoNr = table.Column<int>(type: "int", nullable: false),
                    UstNr = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SteuerartID = table.Column<int>(type: "int", nullable: true),
                    WirtschaftsjahrID = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Konten", x => x.ID);
                    // SteuerartID is nullable, so a row may have no Steuerart. NoAction makes
                    // deleting a Steuerarten row fail while Konten rows still reference it.
                    table.ForeignKey(
                        name: "FK_Konten_Steuerarten_SteuerartID",
                        column: x => x.SteuerartID,
                        principalTable: "Steuerarten",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.NoAction);
                    // Cascade removes every Konten row of a Wirtschaftsjahre row when that row is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_Konten_Wirtschaftsjahre_WirtschaftsjahrID",
                        column: x => x.WirtschaftsjahrID,
                        principalTable: "Wirtschaftsjahre",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
