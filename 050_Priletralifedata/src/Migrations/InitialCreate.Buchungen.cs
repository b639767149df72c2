/*
 * Defines the Entity Framework Core migration step that creates the Buchungen table: one row per
 * booking, with money amounts, currency and exchange rate, optional document and person links, and
 * booking and reversal state. When the migration is applied, Up builds the table with its primary
 * key and five foreign keys into the QCASH, LIB and QBASE schemas. The referenced tables must
 * already exist, because each foreign key constraint needs its principal table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations {
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration {
        /// <summary>
        /// Runs when the migration is applied. It emits one CREATE TABLE with its constraints, so
        /// the columns, key and foreign keys are created together.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Amounts keep four decimal places, the exchange rate eight, and the tax base and VAT
            // five. QBASE and BelegDatum are stored as date without a time part, while BookDate
            // uses datetime2 and keeps the time. txJSON is a required string, so inserting a row
            // without it fails.
            migrationBuilder.CreateTable(
                name: "Buchungen",
                columns: table => new {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    QGUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    QBASE = table.Column<DateTime>(type: "date", nullable: false),
                    FirmaID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    KassaNaziv = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    KassaEKA = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    BelegID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    BelegTReferenca = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BelegReferenca = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BelegDatum = table.Column<DateTime>(type: "date", nullable: true),
                    OpisIsplate = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PersonID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DokIznosOperacije = table.Column<decimal>(type: "decimal(20,4)", nullable: false),
                    DokValutaID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    DokIznosValuta = table.Column<decimal>(type: "decimal(20,4)", nullable: false),
                    DokTecajValute = table.Column<decimal>(type: "decimal(20,8)", nullable: false),
                    OsnovaBezPDV = table.Column<decimal>(type: "decimal(20,5)", nullable: true),
                    PdvIznos = table.Column<decimal>(type: "decimal(20,5)", nullable: true),
                    WirtschaftsjahrID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    BuchungsstapelID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Booked = table.Column<bool>(type: "bit", nullable: true),
                    BookDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    rStornoGUID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StornoFlag = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Keywords = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    txJSON = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table => {
                    // ID is the clustered key column and is non-nullable, so every row needs a
                    // Guid before insert.
                    table.PrimaryKey("PK_Buchungen", x => x.ID);
                    // Cascade delete means that removing a Buchungsstapel row also deletes every
                    // booking that points to it. A null BuchungsstapelID leaves the row outside
                    // this constraint.
                    table.ForeignKey(
                        name: "FK_Buchungen_Buchungsstapel_BuchungsstapelID",
                        column: x => x.BuchungsstapelID,
                        principalSchema: "QCASH",
                        principalTable: "Buchungsstapel",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so EF Core uses NoAction. A Dokumente row cannot be
                    // deleted while a booking still references it.
                    table.ForeignKey(
                        name: "FK_Buchungen_Dokumente_BelegID",
                        column: x => x.BelegID,
                        principalSchema: "LIB",
                        principalTable: "Dokumente",
                        principalColumn: "ID");
                    // FirmaID is non-nullable, so every booking must reference an existing
                    // FirmenBase row. With NoAction, that company row cannot be deleted while
                    // bookings point to it.
                    table.ForeignKey(
                        name: "FK_Buchungen_FirmenBase_FirmaID",
                        column: x => x.FirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // PersonID is optional. When it is set, it must match a PersonenBase row, and
                    // that person cannot be deleted while referenced.
                    table.ForeignKey(
                        name: "FK_Buchungen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // Like the batch key, deleting a Wirtschaftsjahre row cascades and removes all
                    // of its bookings.
                    table.ForeignKey(
                        name: "FK_Buchungen_Wirtschaftsjahre_WirtschaftsjahrID",
                        column: x => x.WirtschaftsjahrID,
                        principalSchema: "QCASH",
                        principalTable: "Wirtschaftsjahre",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
