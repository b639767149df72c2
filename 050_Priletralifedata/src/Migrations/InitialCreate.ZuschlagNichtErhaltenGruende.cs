/*
 * Defines the ZuschlagNichtErhaltenGruende table on SQL Server inside the Up step of the partial
 * InitialCreate migration. Each date column is paired with a nvarchar(4) year column, and a record
 * can be flagged as a rejection or as withdrawn.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the Bis date and year are required, while the Von, Ablehnung and review-receipt
            // pairs allow null. The identity seed "1, 1" numbers rows 1, 2, 3 and so on, starting
            // at 1 and adding 1 each time.
            migrationBuilder.CreateTable(
                name: "ZuschlagNichtErhaltenGruende",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Massnahmencode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsAblehnung = table.Column<bool>(type: "bit", nullable: false),
                    VonDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VonJahr = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    BisDatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BisJahr = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    AblehnungsDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AblehnungsJahr = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    IsZurückgezogen = table.Column<bool>(type: "bit", nullable: false),
                    DatenZurPruefungErhalten = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DatenZurPruefungErhaltenJahr = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Abrechnungsmonat = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Sortierung = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key sits on the identity ID, so SQL Server generates the key
                    // values and inserts normally leave ID out.
                    table.PrimaryKey("PK_ZuschlagNichtErhaltenGruende", x => x.ID);
                });
        }
    }
}
