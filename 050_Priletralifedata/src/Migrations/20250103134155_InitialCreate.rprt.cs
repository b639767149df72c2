/*
 * Creates, through Entity Framework Core's Up step, the table VerträgeBedingungen, which records
 * the terms of one contract version: tariff, premiums and sums, validity dates, flags, uploaded
 * document bytes with their file names, document metadata, and audit users and timestamps. The
 * DbContext attribute binds the migration to QlDataContext, and the Migration attribute's
 * identifier is what EF orders and records the migration by. Up runs once when the migration is
 * applied. It adds the table's columns, then its primary key, then a cascading foreign key to the
 * contract versions table in schema VALDELOR.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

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
            // Only ID, VertragsNr and VertragVersion are non-nullable, so a row can be inserted
            // with nothing but its key and its contract link; every other column may stay NULL. ID
            // and VertragsNr use nvarchar(450), whose 900 bytes fit within SQL Server's index key
            // size limit, so they can serve as key columns. decimal(11,2) keeps nine digits before
            // the point, so its largest value is 999999999.99; decimal(11,3) keeps eight digits
            // before the point and three after it. Values longer than the nvarchar(67) or
            // nvarchar(70) limits are rejected by the database. DateOnly maps to date and DateTime
            // to datetime2.
            migrationBuilder.CreateTable(
                name: "VerträgeBedingungen",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    VertragsNr = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    VertragVersion = table.Column<int>(type: "int", nullable: false),
                    Tarif = table.Column<string>(type: "nvarchar(67)", maxLength: 67, nullable: true),
                    BasisPraemie = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    Versicherungssumme = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    Gueltigkeitsbeginn = table.Column<DateOnly>(type: "date", nullable: true),
                    Gueltigkeitsende = table.Column<DateOnly>(type: "date", nullable: true),
                    ArtLaufzeit = table.Column<string>(type: "nvarchar(67)", maxLength: 67, nullable: true),
                    MinVerFünf = table.Column<bool>(type: "bit", nullable: true),
                    NurBiometrisch = table.Column<bool>(type: "bit", nullable: true),
                    MedBefragungAUData = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    MedBefragungAUFileName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Gesundheitserklärung = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    GesundheitserklärungFileName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RücktrittsfristInTagen = table.Column<int>(type: "int", nullable: true),
                    Karenzzeit = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Karenzhinweis = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Sparbeitrag = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    Risikobeitrag = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    Sterbegeld = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    MaxBeitragPerKündigung = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    BestandsPlus = table.Column<bool>(type: "bit", nullable: true),
                    GarantBePlus = table.Column<bool>(type: "bit", nullable: true),
                    AbsKdgGBeP = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    GewinnBeteil = table.Column<bool>(type: "bit", nullable: true),
                    GenerationenTarif = table.Column<bool>(type: "bit", nullable: true),
                    Untergrenze = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    TodesAusschl = table.Column<int>(type: "int", nullable: true),
                    RückSauskauf = table.Column<int>(type: "int", nullable: true),
                    ÜberschussKr = table.Column<decimal>(type: "decimal(11,3)", nullable: true),
                    RfktGarZinsG = table.Column<decimal>(type: "decimal(11,3)", nullable: true),
                    ÜberschussK = table.Column<decimal>(type: "decimal(11,3)", nullable: true),
                    AbrBeginnÜB = table.Column<DateOnly>(type: "date", nullable: true),
                    VersTariDispo = table.Column<bool>(type: "bit", nullable: true),
                    HybridnaKernTyp = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    MinderungKapWie = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    TageAbJahresende = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreUser = table.Column<string>(type: "nvarchar(70)", maxLength: 70, nullable: true),
                    LastUpd = table.Column<DateTime>(type: "datetime2", nullable: true),
                    NewerDat = table.Column<DateTime>(type: "datetime2", nullable: true),
                    NewerBy = table.Column<string>(type: "nvarchar(70)", maxLength: 70, nullable: true),
                    DocMAUTe = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMAUTSize = table.Column<int>(type: "int", nullable: true),
                    DocMAUTID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocGETe = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocGETSize = table.Column<int>(type: "int", nullable: true),
                    DocGETID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETf11 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETf12 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETf13 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETf14 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETf15 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETf16 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocMNETSize1 = table.Column<int>(type: "int", nullable: true),
                    DocMNETSize2 = table.Column<int>(type: "int", nullable: true),
                    DocMNETSize3 = table.Column<int>(type: "int", nullable: true),
                    DocMNETSize4 = table.Column<int>(type: "int", nullable: true),
                    DocMNETSize5 = table.Column<int>(type: "int", nullable: true),
                    DocMNETSize6 = table.Column<int>(type: "int", nullable: true),
                    DocMNETID1 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETID2 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETID3 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETID4 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETID5 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DocMNETID6 = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    LesenDMindZuWas = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    LeistungsbildInNA = table.Column<bool>(type: "bit", nullable: true),
                    VerlngerungBisSpä = table.Column<DateOnly>(type: "date", nullable: true),
                    BetragBei6RatenZg = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    AbsKdgÜ100 = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    SchätzPSZukAb = table.Column<decimal>(type: "decimal(11,2)", nullable: true),
                    Nextutzgiltch = table.Column<bool>(type: "bit", nullable: true),
                    Überschussberf = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    NichtgültigMZusZuWas = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key covers ID alone, not the contract pair. The schema therefore
                    // lets several condition rows point at the same VertragsNr and VertragVersion,
                    // and each row is told apart only by its string ID. Because ID is a
                    // non-nullable nvarchar, the caller must supply a distinct text value for
                    // every insert. Inserting a row whose ID already exists violates
                    // PK_VerträgeBedingungen, and the insert fails.
                    table.PrimaryKey("PK_VerträgeBedingungen", x => x.ID);
                    // Links each row to one version of a contract through the pair (VertragsNr,
                    // VertragVersion), matched to the composite key columns (VertragsNr, Version)
                    // of Verträge in schema VALDELOR. The column order in both lists must stay
                    // aligned, and both columns are non-nullable, so every row must name an
                    // existing contract version before it can be inserted. Cascade means deleting
                    // that contract version row deletes all its condition rows with it, including
                    // the stored document bytes; nothing here keeps them once the parent is gone.
                    // The principal table lives in VALDELOR while this table is created without a
                    // schema, so it lands in the connection's default schema; moving either side
                    // needs the foreign key updated to match.
                    table.ForeignKey(
                        name: "FK_VerträgeBedingungen_Verträge_VertragsNr_VertragVersion",
                        columns: x => new { x.VertragsNr, x.VertragVersion },
                        principalTable: "Verträge",
                        principalColumns: new[] { "VertragsNr", "Version" },
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
