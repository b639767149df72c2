/*
 * Creates the Teilnehmerprofil table when the InitialCreate migration is applied. Each row holds
 * one profile for a Teilnahmeverlauf entry, keyed by that entry's ID, and may point to a document
 * in the LIB schema.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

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
            // No schema is given here, unlike the two referenced tables, so the table lands in the
            // database's default schema.
            migrationBuilder.CreateTable(
                name: "Teilnehmerprofil",
                columns: table => new
                {
                    TeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: false),
                    DokumentID = table.Column<int>(type: "int", nullable: true),
                    Zeitstempel = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Originaldaten = table.Column<string>(type: "nvarchar(400)", maxLength: 400, nullable: false),
                    Gesamtpunktwert = table.Column<double>(type: "float", nullable: true),
                    Profilkodierung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Zeitbasis = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is also the foreign key to Teilnahmeverlauf, so each
                    // Teilnahmeverlauf row can have at most one profile.
                    table.PrimaryKey("PK_Teilnehmerprofil", x => x.TeilnahmeverlaufID);
                    // DokumentID is nullable, so a profile may exist without a linked document.
                    table.ForeignKey(
                        name: "FK_Teilnehmerprofil_Dokumente_DokumentID",
                        column: x => x.DokumentID,
                        principalSchema: "LIB",
                        principalTable: "Dokumente",
                        principalColumn: "ID");
                    // With cascade delete, removing a Teilnahmeverlauf row also removes its
                    // profile.
                    table.ForeignKey(
                        name: "FK_Teilnehmerprofil_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
