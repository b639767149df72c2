/*
 * Creates the Akquise table in the default schema as an Entity Framework Core migration step for
 * SQL Server, with an identity key and three foreign keys into tables in the QCASH and QBASE
 * schemas. The column list is built first. The constraints lambda then adds the primary key and
 * the references. AuftraegeDebitoren, Auftraege and KontakteAnsprechpartner must already exist
 * when this runs, or creating the foreign keys fails. Only the Auftraege reference cascades on
 * delete; the other two block deleting a referenced row.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model;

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
            // The "1, 1" identity annotation makes SQL Server number ID itself, starting at 1 and
            // counting up by 1 (1, 2, 3 …), so inserts must not supply ID. No column gets a
            // database default. Inserts must therefore carry values for every non-nullable column:
            // AuftragID, GP, the datetime2 dates, the decimal amounts and TEMP_1 to TEMP_4.
            // decimal(18,2) keeps 16 digits before the point and 2 after, so 12.345 is stored as
            // 12.35. A string longer than its nvarchar length, such as a 41-character DebitorName,
            // makes SQL Server reject the insert. The nvarchar(max) columns have no such limit.
            migrationBuilder.CreateTable(
                name: "Akquise",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    STATUS = table.Column<int>(type: "int", nullable: true),
                    DebitorID = table.Column<int>(type: "int", nullable: true),
                    AuftragID = table.Column<int>(type: "int", nullable: false),
                    GP = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    DebitorName = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    DebitorEmail = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    DebitorAnsprechpartnerEmail = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    DebitorTelhome = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    DebitorTelCell = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    DebitorKennzeichen = table.Column<int>(type: "int", nullable: true),
                    DebitorApID = table.Column<int>(type: "int", nullable: true),
                    DebitorAnsprechpartner = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true),
                    QUELLE = table.Column<int>(type: "int", nullable: true),
                    KONTAKTAART = table.Column<int>(type: "int", nullable: true),
                    PROVIDER = table.Column<int>(type: "int", nullable: true),
                    QUELLE_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QUELLE2 = table.Column<int>(type: "int", nullable: true),
                    QUELLE2_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QUELLE2_ERROR = table.Column<int>(type: "int", nullable: true),
                    QUELLE3 = table.Column<int>(type: "int", nullable: true),
                    QUELLE3_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QUELLE4 = table.Column<int>(type: "int", nullable: true),
                    QUELLE4_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    KAMPAGNE6 = table.Column<int>(type: "int", nullable: true),
                    KAMPAGNE6_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    KAMPAGNE7 = table.Column<int>(type: "int", nullable: true),
                    KAMPAGNE7_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PRODUKTNAME = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    MITARBEITER = table.Column<int>(type: "int", nullable: true),
                    VARIATION3 = table.Column<int>(type: "int", nullable: true),
                    MITARBEITER_ERROR = table.Column<int>(type: "int", nullable: true),
                    RezeptionistenMail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MITARBEITER1 = table.Column<int>(type: "int", nullable: true),
                    Rezeptionist1Mail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MITARBEITER1_ERROR = table.Column<int>(type: "int", nullable: true),
                    ResponsibleMail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MITARBEITER2 = table.Column<int>(type: "int", nullable: true),
                    Responsible1Mail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MITARBEITER2_ERROR = table.Column<int>(type: "int", nullable: true),
                    MITARBEITER3 = table.Column<int>(type: "int", nullable: true),
                    Responsible2Mail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MITARBEITER3_ERROR = table.Column<int>(type: "int", nullable: true),
                    MITARBEITER4_ENABLE = table.Column<int>(type: "int", nullable: true),
                    DATUM_TERMIN = table.Column<DateTime>(type: "datetime2", nullable: false),
                    STUNDE_TERMIN = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    MINUTE_TERMIN = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TERMIN_PLACE = table.Column<int>(type: "int", nullable: true),
                    Terminort_Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ENDPLACE = table.Column<int>(type: "int", nullable: true),
                    ENDPLACE_Name = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EINZUGSDATUM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BETRAGUNG = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    DIFFERENZ = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BEDINGUNG = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TEMP_1 = table.Column<int>(type: "int", nullable: false),
                    TEMP_2 = table.Column<int>(type: "int", nullable: false),
                    TEMP_3 = table.Column<int>(type: "int", nullable: false),
                    TEMP_4 = table.Column<int>(type: "int", nullable: false),
                    CREAT_DATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CREATOR = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    PLAN_DATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EINGABEDATUM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    INDATUM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BENUTZER = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    EDATUM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ECREATOR = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    // ID is the only key column, so each generated identity value identifies
                    // exactly one row; SQL Server makes this key clustered unless told otherwise.
                    table.PrimaryKey("PK_Akquise", x => x.ID);
                    // With no onDelete given, the reference uses no action. A row in
                    // QCASH.AuftraegeDebitoren cannot be deleted while an Akquise row still points
                    // at it. Because DebitorID is nullable, rows with a null DebitorID skip this
                    // check entirely.
                    table.ForeignKey(
                        name: "FK_Akquise_AuftraegeDebitoren_DebitorID",
                        column: x => x.DebitorID,
                        principalTable: "AuftraegeDebitoren",
                        principalColumn: "ID",
                        principalSchema: "QCASH");
                    // AuftragID is non-nullable, so every Akquise row must point at an existing
                    // QBASE.Auftraege row. With the cascade, deleting that Auftraege row also
                    // deletes all of its Akquise rows in the same statement.
                    table.ForeignKey(
                        name: "FK_Akquise_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // DebitorApID is nullable and uses no action on delete, like the debitor
                    // reference: a QBASE.KontakteAnsprechpartner row still referenced here cannot
                    // be deleted, and a null DebitorApID carries no link at all.
                    table.ForeignKey(
                        name: "FK_Akquise_KontakteAnsprechpartner_DebitorApID",
                        column: x => x.DebitorApID,
                        principalTable: "KontakteAnsprechpartner",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
