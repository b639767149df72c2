/*
 * Creates the KbDokumenteArtikel table when this migration is applied. Each row links one
 * KbDokumente record to an article ID and carries a name, a short name, flags for in-use and past
 * status, an optional language and WK value, and audit stamps. It is part of the partial
 * InitialCreate migration class, whose Up builds the schema in the order its calls run.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID is a SQL Server identity column that starts at 1 and steps by 1, so inserts must
            // leave it unset. Of the four-character user codes and datetime2 stamps, only the
            // geaendert pair is required. The erfasst, gel and aufgehoben pairs may stay null.
            // Bezeichnung is capped at 500 characters, while Kurzbezeichnung has no length cap.
            migrationBuilder.CreateTable(
                name: "KbDokumenteArtikel",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    KbDokumentID = table.Column<int>(type: "int", nullable: false),
                    ArtikelID = table.Column<int>(type: "int", nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    Kurzbezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    statInGebrauch = table.Column<bool>(type: "bit", nullable: false),
                    erfasst_am = table.Column<DateTime>(type: "datetime2", nullable: true),
                    erfasst_von = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    geaendert_am = table.Column<DateTime>(type: "datetime2", nullable: false),
                    geaendert_von = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    gel_am = table.Column<DateTime>(type: "datetime2", nullable: true),
                    gel_von = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Vergangenheitsstatus = table.Column<bool>(type: "bit", nullable: false),
                    aufgehoben_am = table.Column<DateTime>(type: "datetime2", nullable: true),
                    aufgehoben_von = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Sprache = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    WK = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers ID alone, so nothing in this table definition stops the same
                    // KbDokumentID and ArtikelID pair from being stored twice.
                    table.PrimaryKey("PK_KbDokumenteArtikel", x => x.ID);
                    // Deleting a row in VALDELOR.KbDokumente deletes its links here. That table
                    // must already exist in that schema, or creating this constraint fails. This
                    // table gets no schema argument, so it lands in the default schema. ArtikelID
                    // has no foreign key, so article IDs are not checked.
                    table.ForeignKey(
                        name: "FK_KbDokumenteArtikel_KbDokumente_KbDokumentID",
                        column: x => x.KbDokumentID,
                        principalTable: "KbDokumente",
                        principalColumn: "ID",
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
