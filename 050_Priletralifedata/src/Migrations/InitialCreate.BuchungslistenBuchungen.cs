/*
 * Part of the initial schema migration, creating the QCASH.BuchungslistenBuchungen table, whose
 * rows tie a Buchungsliste to a Kostenart and optionally to an AuftraegeKostenfaktoren row, all by
 * string IDs. The three referenced tables must already exist when this CreateTable runs, or adding
 * the foreign keys fails.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The string key columns use nvarchar(450), at two bytes per character 900 bytes, so
            // they stay within the SQL Server index key size limit.
            migrationBuilder.CreateTable(
                name: "BuchungslistenBuchungen",
                schema: "QCASH",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    BuchungslisteID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    KostenartID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    KostenfaktorID = table.Column<string>(type: "nvarchar(450)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the string primary key, so every row needs a distinct non-null ID.
                    table.PrimaryKey("PK_BuchungslistenBuchungen", x => x.ID);
                    // With no onDelete given, the action is NoAction: a referenced Kostenfaktor
                    // row cannot be deleted while rows here point to it, and a null KostenfaktorID
                    // skips the check.
                    table.ForeignKey(
                        name: "FK_BuchungslistenBuchungen_AuftraegeKostenfaktoren_KostenfaktorID",
                        column: x => x.KostenfaktorID,
                        principalSchema: "QCASH",
                        principalTable: "AuftraegeKostenfaktoren",
                        principalColumn: "ID");
                    // Deleting a Buchungsliste deletes its rows here.
                    table.ForeignKey(
                        name: "FK_BuchungslistenBuchungen_Buchungslisten_BuchungslisteID",
                        column: x => x.BuchungslisteID,
                        principalSchema: "QCASH",
                        principalTable: "Buchungslisten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Kostenart also deletes every row here that references it.
                    table.ForeignKey(
                        name: "FK_BuchungslistenBuchungen_Kostenarten_KostenartID",
                        column: x => x.KostenartID,
                        principalSchema: "QCASH",
                        principalTable: "Kostenarten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
