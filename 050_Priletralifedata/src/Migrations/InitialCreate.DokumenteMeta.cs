/*
 * Adds the DokumenteMeta table to the InitialCreate migration's Up step, with numeric keys, a
 * path, a category, signature position fields and audit fields. The table's ID is both its primary
 * key and a foreign key to DokumenteDaten, so each row shares its key with one DokumenteDaten row.
 * DokumentID links each row to a row in Dokumente. Deleting a row in either referenced table
 * removes the matching rows here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model.metadata;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
         /// <summary>
         /// Runs when the migration is applied. The foreign keys are created with the table, so
         /// DokumenteDaten and Dokumente must already exist in schema LIB at that point.
         /// </summary>
         protected override void Up(MigrationBuilder migrationBuilder)
        {

           // Every column is required except update_vom and update_von, which stay null until a
           // row is first changed. A decimal(18,6) column holds up to 12 integer digits and 6
           // fractional ones.
           migrationBuilder.CreateTable(
               name: "DokumenteMeta",
               columns: table => new
               {
                   ID = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   mandant = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   vorgang = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   Pfad = table.Column<string>(type: "NVARCHAR2(500)", maxLength: 500, nullable: false),
                   file_typ = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   file_modified = table.Column<DateTime>(type: "datetime2", nullable: false),
                   file_length = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   kategorie = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   sign_typ = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   sign_page = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   sign_left = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   sign_top = table.Column<decimal>(type: "decimal(18,6)", nullable: false),
                   copyTo = table.Column<int>(type: "int", nullable: false),
                   erstelltAm = table.Column<DateTime>(type: "datetime2", nullable: false),
                   erstelltVon = table.Column<string>(type: "longtext", nullable: false),
                   update_vom = table.Column<DateTime>(type: "datetime2", nullable: true),
                   update_von = table.Column<string>(type: "longtext", nullable: true),
                   DokumentID = table.Column<decimal>(type: "decimal(18,6)", nullable: false)
               },
               constraints: table =>
               {
                   // Because ID is also the foreign key below, there can be at most one row here
                   // for each DokumenteDaten row.
                   table.PrimaryKey("PK_DokumenteMeta", x => x.ID);
                   table.ForeignKey(
                       name: "FK_DokumenteMeta_DokumenteDaten_ID",
                       column: x => x.ID,
                       principalTable: "DokumenteDaten",
                       principalColumn: "ID",
                       principalSchema: "LIB",
                       onDelete: ReferentialAction.Cascade);
                   // Several rows may share one DokumentID, and deleting that Dokumente row
                   // removes all of them.
                   table.ForeignKey(
                       name: "FK_DokumenteMeta_Dokumente_DokumentID",
                       column: x => x.DokumentID,
                       principalTable: "Dokumente",
                       principalColumn: "ID",
                       principalSchema: "LIB",
                       onDelete: ReferentialAction.Cascade);
               });
        }
    }
}
