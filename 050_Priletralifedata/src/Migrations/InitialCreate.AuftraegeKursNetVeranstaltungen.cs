/*
 * Creates the AuftraegeKursNetVeranstaltungen table when this migration is applied. The table has
 * an identity key, a SQL Server rowversion column and two nullable foreign keys into the QBASE
 * schema: one to AdressenBase and one to AuftraegeKursNet. The foreign keys are declared in the
 * same CREATE TABLE, so both referenced tables must already exist when this step runs. No schema
 * is given for this table itself, so it is not placed in QBASE by this code.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ID uses identity seed 1 and step 1, so the first inserted row gets 1 and the next
            // gets 2. RowVersion is marked rowVersion: true, so SQL Server sets a new value on
            // every insert and update, and EF compares it on save to detect a concurrent change.
            // The nvarchar(450) id columns stay within SQL Server's 900-byte index key limit, so
            // they can be indexed. decimal(10,2) holds amounts up to 99,999,999.99. The DateOnly
            // columns map to date, which stores no time part.
            migrationBuilder.CreateTable(
                name: "AuftraegeKursNetVeranstaltungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InterntName = table.Column<string>(type: "nvarchar(200)", nullable: false),
                    AuftragKursNetID = table.Column<int>(type: "int", nullable: true),
                    KursNetID = table.Column<string>(type: "nvarchar(32)", nullable: true),
                    KursVeranstaltungID = table.Column<string>(type: "nvarchar(32)", nullable: true),
                    KursNetStatus = table.Column<string>(type: "nvarchar(16)", nullable: true),
                    Burnout = table.Column<bool>(type: "bit", nullable: true),
                    KRankung = table.Column<bool>(type: "bit", nullable: true),
                    Anmerkung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AngelegtVon = table.Column<string>(type: "nvarchar(50)", nullable: true),
                    AngelegtAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GeaendertVon = table.Column<string>(type: "nvarchar(50)", nullable: true),
                    GeaendertAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Created = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Creator = table.Column<string>(type: "nvarchar(250)", nullable: true),
                    Updated = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Updator = table.Column<string>(type: "nvarchar(250)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    BGProvinzialVeranstaltungID = table.Column<string>(type: "nvarchar(21)", nullable: true),
                    StartDatum = table.Column<DateOnly>(type: "date", nullable: false),
                    EndDatum = table.Column<DateOnly>(type: "date", nullable: false),
                    Dauer = table.Column<int>(type: "int", nullable: false),
                    VeranstaltungTitel = table.Column<string>(type: "nvarchar(200)", nullable: false),
                    AuftragbeginnMoeglich = table.Column<DateOnly>(type: "date", nullable: true),
                    MindestTeilnehmer = table.Column<int>(type: "int", nullable: false),
                    MaximalTeilnehmer = table.Column<int>(type: "int", nullable: false),
                    EntgeldNetto = table.Column<decimal>(type: "decimal(10,2)", nullable: false),
                    EntgeldBrutto = table.Column<decimal>(type: "decimal(10,2)", nullable: false),
                    Arbeitgeberberatung = table.Column<bool>(type: "bit", nullable: false),
                    Themenkomplex = table.Column<string>(type: "nvarchar(200)", nullable: true),
                    Kursnummer = table.Column<string>(type: "nvarchar(32)", nullable: true),
                    KursNetBGCRefID = table.Column<string>(type: "nvarchar(32)", nullable: true),
                    KursidExtern = table.Column<string>(type: "varchar(50)", nullable: true),
                    Hidden = table.Column<bool>(type: "bit", nullable: false),
                    Locked = table.Column<bool>(type: "bit", nullable: false),
                    LockedFor = table.Column<string>(type: "nvarchar(50)", nullable: true),
                    LockedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LockedBy = table.Column<string>(type: "nvarchar(250)", nullable: true),
                    AufbuSGPSchritt = table.Column<string>(type: "nvarchar(10)", nullable: true),
                    BaukastenSchritt = table.Column<string>(type: "nvarchar(10)", nullable: true),
                    KeyFikAnzahl_Key = table.Column<string>(type: "varchar(3)", nullable: true),
                    Ziel_Title = table.Column<string>(type: "varchar(100)", nullable: true),
                    VeranstaltungsortID = table.Column<int>(type: "int", nullable: true),
                    IfZ_ID = table.Column<string>(type: "varchar(6)", nullable: true),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    AngefragtVonKTNr = table.Column<int>(type: "int", nullable: false),
                    WirdAngebotenvonKTNr = table.Column<int>(type: "int", nullable: false),
                    AngelegtVonId = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    GeaendertVonId = table.Column<string>(type: "nvarchar(450)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the identity column alone, so each row is identified only by its
                    // generated ID and never by the KursNet strings.
                    table.PrimaryKey("PK_AuftraegeKursNetVeranstaltungen", x => x.ID);
                    // NoAction means SQL Server rejects deleting an AdressenBase row while any row
                    // here still references it through VeranstaltungsortID. Because the column is
                    // nullable, a row may have no venue at all, and a null value is not checked
                    // against AdressenBase.
                    table.ForeignKey(
                        name: "FK_AuftraegeKursNetVeranstaltungen_AdressenBase_VeranstaltungsortID",
                        column: x => x.VeranstaltungsortID,
                        principalSchema: "QBASE",
                        principalTable: "AdressenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
                    // With Cascade, deleting an AuftraegeKursNet row also deletes every row here
                    // whose AuftragKursNetID points to it. For example, if parent 5 has three rows
                    // here, deleting parent 5 removes all three. Rows with a null AuftragKursNetID
                    // belong to no parent and are never removed by this rule.
                    table.ForeignKey(
                        name: "FK_AuftraegeKursNetVeranstaltungen_AuftraegeKursNet_AuftragKursNetID",
                        column: x => x.AuftragKursNetID,
                        principalSchema: "QBASE",
                        principalTable: "AuftraegeKursNet",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
