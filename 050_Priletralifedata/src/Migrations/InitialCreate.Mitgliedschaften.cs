/*
 * Creates the SQL Server table Mitgliedschaften as part of the InitialCreate migration that
 * belongs to QlDataContext. Up makes a single CreateTable call: the column lambda defines the
 * columns, then the constraints lambda adds the primary key and seven foreign keys. Six of those
 * keys point into the QBASE schema and one into QCASH. The tables they reference must already
 * exist when this runs, because each constraint is created together with the table.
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
            // No schema argument is passed, so Mitgliedschaften is created in the database's
            // default schema, not in QBASE or QCASH like the tables it references. Every column
            // except ID is nullable, so a row may leave any reference empty; a foreign key is
            // checked only when its column holds a value.
            migrationBuilder.CreateTable(
                name: "Mitgliedschaften",
                columns: table => new
                {
                    MitgliedvonbisID = table.Column<int>(type: "int", nullable: true),
                    MitgliedschaftstypID = table.Column<int>(type: "int", nullable: true),
                    Version = table.Column<int>(type: "int", nullable: true),
                    QBASE = table.Column<int>(type: "int", nullable: true),
                    MitgliedPersonID = table.Column<int>(type: "int", nullable: true),
                    MitgliedFirmaID = table.Column<int>(type: "int", nullable: true),
                    MandantKontaktID = table.Column<int>(type: "int", nullable: true),
                    Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    KostenträgerPersonID = table.Column<int>(type: "int", nullable: true),
                    KostenträgerFirmaID = table.Column<int>(type: "int", nullable: true),
                    BeziehungAbrechnungID = table.Column<int>(type: "int", nullable: true),
                    AbrechnungseinheitID = table.Column<int>(type: "int", nullable: true),
                    Variable = table.Column<int>(type: "int", nullable: true),
                    Referenznummer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Mahnwesen = table.Column<bool>(type: "bit", nullable: true),
                    Mahngruppe = table.Column<int>(type: "int", nullable: true),
                    MahnsperreBisZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MahnsperreBisDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InsZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InsFirma = table.Column<int>(type: "int", nullable: true),
                    InsUser = table.Column<int>(type: "int", nullable: true),
                    LeistungszeitraumBisZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LeistungszeitraumBisDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ZahlungsbedingungID = table.Column<int>(type: "int", nullable: true),
                    KdadrID = table.Column<int>(type: "int", nullable: true),
                    Anrede = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AnredeZeile = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Titel = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UpdZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdFirma = table.Column<int>(type: "int", nullable: true),
                    UpdUser = table.Column<int>(type: "int", nullable: true),
                    LeistungszeitraumVonDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LeistungszeitraumVonZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Internetuser = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Foreignkey1 = table.Column<int>(type: "int", nullable: true),
                    Foreignkey2 = table.Column<int>(type: "int", nullable: true),
                    Foreignkey3 = table.Column<int>(type: "int", nullable: true),
                    SfPartnerID = table.Column<int>(type: "int", nullable: true),
                    SfPartnerIsCompany = table.Column<bool>(type: "bit", nullable: true),
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                },
                constraints: table =>
                {
                    // ID is the only non-nullable column and the primary key, and its values come
                    // from the identity annotation. That annotation gives the first row 1 and adds
                    // 1 for each row after it, so inserts must not supply ID.
                    table.PrimaryKey("PK_Mitgliedschaften", x => x.ID);
                    // This key, like every one below that passes no onDelete, uses the migration
                    // builder's default of NoAction. Deleting a Beziehungen row therefore fails
                    // while any membership still references it in BeziehungAbrechnungID.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_Beziehungen_BeziehungAbrechnungID",
                        column: x => x.BeziehungAbrechnungID,
                        principalSchema: "QBASE",
                        principalTable: "Beziehungen",
                        principalColumn: "ID");
                    // KostenträgerFirmaID refers to a company in QBASE.FirmenBase. The column sits
                    // beside KostenträgerPersonID, which refers to PersonenBase, and nothing at
                    // the database level requires exactly one of the two to be set.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_FirmenBase_KostenträgerFirmaID",
                        column: x => x.KostenträgerFirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // This is the only key with Cascade. Deleting a FirmenBase row also deletes
                    // every membership whose MandantKontaktID points at it, even when other
                    // columns in those rows still reference other tables.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_FirmenBase_MandantKontaktID",
                        column: x => x.MandantKontaktID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // MitgliedFirmaID refers to the same FirmenBase table as the two keys above,
                    // so a single company row can be the member, the cost bearer and the mandant
                    // of one membership at once. Only the MandantKontaktID reference deletes the
                    // membership along with the company.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_FirmenBase_MitgliedFirmaID",
                        column: x => x.MitgliedFirmaID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // KostenträgerPersonID refers to a person in QBASE.PersonenBase. Deleting that
                    // person is blocked while this membership points at it.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_PersonenBase_KostenträgerPersonID",
                        column: x => x.KostenträgerPersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // MitgliedPersonID refers to the same PersonenBase table as
                    // KostenträgerPersonID, so one person can fill both roles in a membership.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_PersonenBase_MitgliedPersonID",
                        column: x => x.MitgliedPersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // This is the only key that leaves QBASE. It points ZahlungsbedingungID at
                    // QCASH.RechnungenZahlungsbedingungen, so that schema and its table must also
                    // exist before this migration is applied.
                    table.ForeignKey(
                        name: "FK_Mitgliedschaften_RechnungenZahlungsbedingungen_ZahlungsbedingungID",
                        column: x => x.ZahlungsbedingungID,
                        principalSchema: "QCASH",
                        principalTable: "RechnungenZahlungsbedingungen",
                        principalColumn: "ID");
                });
        }
    }
}
