/*
 * Creates, in the Up step of the partial InitialCreate migration, the SQL Server table
 * Arbeitszeiten. Its rows hold a date range, five-character start and end times, free text,
 * several decimal amounts and tax fields. Each row may optionally point at rows of three tables in
 * the QBASE schema. The column defaults and cascading keys set here are then enforced by the
 * database, not by application code.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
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
            // ID is an identity column starting at 1 and stepping by 1, so inserts must not supply
            // it. Server defaults (SollTag 3, SollAenderung 0, both flags false, Datum from
            // getdate(), UST_for_Calculation 1.0, USTBasisDesAuftrags 1) only fill a column an
            // insert leaves out. Non-nullable strings such as Text, Ort, PLZ and JahrWoche have no
            // default, so every insert must give them. decimal(7,2) holds up to 99999.99 and
            // decimal(5,2) up to 999.99; "08:30:00" would not fit the 5-character time columns.
            migrationBuilder.CreateTable(
                name: "Arbeitszeiten",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LongID = table.Column<long>(type: "bigint", nullable: false),
                    VonDatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BisDatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    VonZeit = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    BisZeit = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    Text = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    SollTag = table.Column<decimal>(type: "decimal(7,2)", nullable: false, defaultValue: 3m),
                    Key = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AuftragID = table.Column<int>(type: "int", nullable: true),
                    FirmaID = table.Column<int>(type: "int", nullable: true),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    SollAenderung = table.Column<decimal>(type: "decimal(5,2)", nullable: true, defaultValue: 0m),
                    SollZeit = table.Column<decimal>(type: "decimal(7,2)", nullable: true),
                    SollMonat = table.Column<decimal>(type: "decimal(7,2)", nullable: true),
                    KonfliktJN = table.Column<bool>(type: "bit", nullable: true, defaultValue: false),
                    KonfliktGrund = table.Column<string>(type: "nvarchar(550)", maxLength: 550, nullable: false),
                    Tastatur = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    PC = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    IDUser = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: true),
                    Datum = table.Column<DateTime>(type: "datetime2", nullable: true, defaultValueSql: "getdate()"),
                    Ort = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    PLZ = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    UST_for_Calculation = table.Column<double>(type: "float", nullable: true, defaultValue: 1.0),
                    USTBasisDesAuftrags = table.Column<int>(type: "int", nullable: true, defaultValue: 1),
                    MWST = table.Column<double>(type: "float", nullable: true),
                    AuftragString = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    JahrWoche = table.Column<string>(type: "nvarchar(5)", maxLength: 5, nullable: false),
                    BefristetJN = table.Column<bool>(type: "bit", nullable: true, defaultValue: false)
                },
                constraints: table =>
                {
                    // The key is the identity ID alone; LongID and Key get no unique constraint
                    // here, so the database does not reject duplicates in them.
                    table.PrimaryKey("PK_Arbeitszeiten", x => x.ID);
                    // Deleting a QBASE.Auftraege row also deletes the Arbeitszeiten rows that
                    // reference it; rows with a null AuftragID are not checked against this key.
                    table.ForeignKey(
                        name: "FK_Arbeitszeiten_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalSchema: "QBASE",
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // The same cascade applies to companies: removing a QBASE.FirmenBase row
                    // removes the Arbeitszeiten rows naming it in FirmaID.
                    table.ForeignKey(
                        name: "FK_Arbeitszeiten_FirmenBase_FirmaID",
                        column: x => x.FirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a QBASE.Teilnahmeverlauf row likewise removes its Arbeitszeiten
                    // rows, so a row can disappear through any of its three parents.
                    table.ForeignKey(
                        name: "FK_Arbeitszeiten_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
