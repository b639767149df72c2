/*
 * Creates the Haushalt table in SQL Server as the Up step of the InitialCreate migration; Entity
 * Framework Core runs it when the migration is applied. The table has an identity key,
 * length-limited text columns, fixed-scale decimal amounts, optional date columns and four
 * optional foreign keys. Two of the keys point to MitgliederFunktionen and one to Vereinsdaten,
 * both in the QCLUB schema, and one points to Wirtschaftsjahre in the QCASH schema. SQL Server
 * only accepts a foreign key whose referenced table already exists, so those tables must be
 * created before this step runs.
 */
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
            // The identity annotation "1, 1" means seed 1 and step 1, so the first row gets ID 1
            // and the next gets 2. decimal(8,2) keeps two places after the point and at most
            // 999999.99; decimal(9,2) allows up to 9999999.99, and larger values are rejected on
            // insert. Each nvarchar length matches its maxLength, so longer strings fail at the
            // database. Only the date columns and the four reference IDs accept null. Beginn is
            // required while Ende may be null, so a row can have a start date without an end date.
            migrationBuilder.CreateTable(
                name: "Haushalt",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Straße = table.Column<string>(type: "nvarchar(75)", maxLength: 75, nullable: false),
                    Postleitzahl = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    Ort = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    Gemeinde = table.Column<string>(type: "nvarchar(75)", maxLength: 75, nullable: false),
                    Flächeninhalt = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Jahresnutzungswert = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Namenszeile = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Kleinadresse = table.Column<string>(type: "nvarchar(60)", maxLength: 60, nullable: false),
                    Berufsstand = table.Column<string>(type: "nvarchar(48)", maxLength: 48, nullable: false),
                    E_Mail = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Telefax = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false),
                    AktufenveRixntrag = table.Column<DateOnly>(type: "date", nullable: true),
                    Guthaben = table.Column<decimal>(type: "decimal(9,2)", nullable: false),
                    OriginalGuthaben = table.Column<decimal>(type: "decimal(9,2)", nullable: false),
                    SteuerGuthaben = table.Column<decimal>(type: "decimal(9,2)", nullable: false),
                    SteuerVorauszahlung = table.Column<decimal>(type: "decimal(9,2)", nullable: false),
                    Kindergeld = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Kindergarten = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Weihnachtsgeld = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    GrundbeitragAuszahlung = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    ErwachsenenbeitragAuszahlung = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    KinderbeitragAuszahlung = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Kindereinnahmen = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Anzahlung = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    FreierBetrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Mitgliedsbeitrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Kostenbeteiligung = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Erwachsenenbeitrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Kinderbeitrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    ErwachsenenGrundbeitrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    NachwuchsGrundbeitrag = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    Unfallumlage = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    KeinUnfallbeitrag = table.Column<bool>(type: "bit", nullable: false),
                    Anschrift = table.Column<string>(type: "nvarchar(260)", maxLength: 260, nullable: false),
                    Adresse = table.Column<string>(type: "nvarchar(160)", maxLength: 160, nullable: false),
                    Score = table.Column<decimal>(type: "decimal(8,2)", nullable: false),
                    VorstandVorschlagID = table.Column<int>(type: "int", nullable: true),
                    VorstandBerichtID = table.Column<int>(type: "int", nullable: true),
                    VereinsdatenID = table.Column<int>(type: "int", nullable: true),
                    EMail_Datum = table.Column<DateOnly>(type: "date", nullable: true),
                    Bescheide_Datum = table.Column<DateOnly>(type: "date", nullable: true),
                    Fahrtenbuch_Datum = table.Column<DateOnly>(type: "date", nullable: true),
                    WasserlaufErlaubnis_Datum = table.Column<DateOnly>(type: "date", nullable: true),
                    Beginn = table.Column<DateOnly>(type: "date", nullable: false),
                    Ende = table.Column<DateOnly>(type: "date", nullable: true),
                    WirtschaftsjahrID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key is named PK_Haushalt over the identity column alone, so uniqueness
                    // rests only on ID and never on address or name fields.
                    table.PrimaryKey("PK_Haushalt", x => x.ID);
                    // No onDelete is given here, so the migration default of no action applies.
                    // Deleting a MitgliederFunktionen row that is still referenced through
                    // VorstandBerichtID then fails instead of changing Haushalt. A null
                    // VorstandBerichtID is not checked against the referenced table.
                    table.ForeignKey(
                        name: "FK_Haushalt_MitgliederFunktionen_VorstandBerichtID",
                        column: x => x.VorstandBerichtID,
                        principalSchema: "QCLUB",
                        principalTable: "MitgliederFunktionen",
                        principalColumn: "ID");
                    // This second key points to the same MitgliederFunktionen table through
                    // VorstandVorschlagID, also with no action on delete. SQL Server rejects more
                    // than one cascade path from one table into another, so giving both of these
                    // keys a cascade would make this migration fail when it runs.
                    table.ForeignKey(
                        name: "FK_Haushalt_MitgliederFunktionen_VorstandVorschlagID",
                        column: x => x.VorstandVorschlagID,
                        principalSchema: "QCLUB",
                        principalTable: "MitgliederFunktionen",
                        principalColumn: "ID");
                    // With a cascade, deleting a Vereinsdaten row also deletes every Haushalt row
                    // whose VereinsdatenID equals its ID. Rows where VereinsdatenID is null are
                    // not affected.
                    table.ForeignKey(
                        name: "FK_Haushalt_Vereinsdaten_VereinsdatenID",
                        column: x => x.VereinsdatenID,
                        principalSchema: "QCLUB",
                        principalTable: "Vereinsdaten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This key crosses schemas into QCASH and also cascades, so deleting a
                    // Wirtschaftsjahre row removes every Haushalt row that references it. For
                    // example, if five Haushalt rows reference Wirtschaftsjahre ID 3, deleting
                    // that row removes all five.
                    table.ForeignKey(
                        name: "FK_Haushalt_Wirtschaftsjahre_WirtschaftsjahrID",
                        column: x => x.WirtschaftsjahrID,
                        principalSchema: "QCASH",
                        principalTable: "Wirtschaftsjahre",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
