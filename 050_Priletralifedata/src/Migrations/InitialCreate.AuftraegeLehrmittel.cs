/*
 * Part of the InitialCreate migration's Up step, adding the AuftraegeLehrmittel table. Each row
 * can point to one Auftraege row and one Lehrmittel row, both in the QBASE schema. Deleting a
 * referenced Auftraege row removes its rows here. Deleting a referenced Lehrmittel row is not
 * cascaded.
 */
using System;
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
            // No schema argument is given, so the table goes into the default schema even though
            // both referenced tables live in QBASE. Every column except ID is nullable, so a row
            // needs nothing but its key. The QBASE column here is an ordinary string column,
            // unrelated to the schema name.
            migrationBuilder.CreateTable(
                name: "AuftraegeLehrmittel",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    Kennung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Auftragstyp = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AuftragID = table.Column<long>(type: "bigint", nullable: true),
                    LehrmittelID = table.Column<long>(type: "bigint", nullable: true),
                    Anzahl = table.Column<int>(type: "int", nullable: true),
                    PersonAnzahl = table.Column<int>(type: "int", nullable: true),
                    Knotenname = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Lizenz = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Preis = table.Column<double>(type: "float", nullable: true),
                    Hinweis = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Lieferung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Zahlung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Menge = table.Column<int>(type: "int", nullable: true),
                    Lieferdatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Zahldatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Projektalias = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EB = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GB = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MB = table.Column<DateTime>(type: "datetime2", nullable: true),
                    QBASE = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the single bigint ID column. No value-generation annotation
                    // appears on ID in this code.
                    table.PrimaryKey("PK_AuftraegeLehrmittel", x => x.ID);
                    // With Cascade, deleting an Auftraege row also deletes every row here whose
                    // AuftragID matches it. Rows with a null AuftragID are not tied to any order.
                    table.ForeignKey(
                        name: "FK_AuftraegeLehrmittel_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the migration default of NoAction applies. Deleting
                    // a Lehrmittel row that rows here still reference is rejected by the database
                    // instead of cascading.
                    table.ForeignKey(
                        name: "FK_AuftraegeLehrmittel_Lehrmittel_LehrmittelID",
                        column: x => x.LehrmittelID,
                        principalTable: "Lehrmittel",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
