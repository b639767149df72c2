/*
 * Sets up the Berichte table in the Up step of an Entity Framework Core migration whose class is
 * split across partial files. Up hands MigrationBuilder one CreateTable operation with an identity
 * key, free-text columns and a long run of nullable int columns that hold IDs of related rows.
 * Only DokumentID and TeilnahmeverlaufID get foreign-key constraints; the other ID columns are
 * plain integers the database does not check. The constrained targets sit in the LIB and QBASE
 * schemas, so those tables must already exist when this operation runs.
 */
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
            // No schema argument is passed, so the table goes into the connection's default
            // schema, unlike the two tables it references. Every column except ID is nullable, so
            // a row can be inserted with only its generated key. The nvarchar(max) columns have no
            // length limit. The unconstrained int columns accept any value, including one that
            // matches no row anywhere.
            migrationBuilder.CreateTable(
                name: "Berichte",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    KLIENT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OBJEKT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GUELTIG_VON = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GUELTIG_BIS = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ERSTELLER = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PAKET = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PARAMETER = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AktualisierungsIntervallTage = table.Column<int>(type: "int", nullable: true),
                    AktualisierungsErinnerungsTage = table.Column<int>(type: "int", nullable: true),
                    LETZTER_AUFRUF = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ARCHIV = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MonitoringID = table.Column<int>(type: "int", nullable: true),
                    FotoID = table.Column<int>(type: "int", nullable: true),
                    SocialID = table.Column<int>(type: "int", nullable: true),
                    BuildingID = table.Column<int>(type: "int", nullable: true),
                    GeoInformationID = table.Column<int>(type: "int", nullable: true),
                    ProjektInformationID = table.Column<int>(type: "int", nullable: true),
                    TeilnehmerID = table.Column<int>(type: "int", nullable: true),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    NachrichtenliseID = table.Column<int>(type: "int", nullable: true),
                    ErfolgsmonitoringID = table.Column<int>(type: "int", nullable: true),
                    FortschrittbehinderungenID = table.Column<int>(type: "int", nullable: true),
                    IndividualbedarfeID = table.Column<int>(type: "int", nullable: true),
                    Versuchen5lichtwandelID = table.Column<int>(type: "int", nullable: true),
                    Erfahrungen5lichtwandelID = table.Column<int>(type: "int", nullable: true),
                    Lernfeld1ID = table.Column<int>(type: "int", nullable: true),
                    Lernfeld2ID = table.Column<int>(type: "int", nullable: true),
                    Lernfeld3ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltungfaktoren1ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltungfaktoren2ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltungfaktoren3ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltungfaktoren4ID = table.Column<int>(type: "int", nullable: true),
                    Sinnhaftigkeitempfindungen1ID = table.Column<int>(type: "int", nullable: true),
                    Sinnhaftigkeitempfindungen2ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeempfindungen1ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeempfindungen2ID = table.Column<int>(type: "int", nullable: true),
                    Erlebnisse1ID = table.Column<int>(type: "int", nullable: true),
                    Erlebnisse2ID = table.Column<int>(type: "int", nullable: true),
                    Selbstentdeckungfaehigkeiten1ID = table.Column<int>(type: "int", nullable: true),
                    Selbstentdeckungfaehigkeiten2ID = table.Column<int>(type: "int", nullable: true),
                    Runderneuerungensprozesses1ID = table.Column<int>(type: "int", nullable: true),
                    Runderneuerungensprozesses2ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeunerwartet1ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeunerwartet2ID = table.Column<int>(type: "int", nullable: true),
                    Beobachtungen_Gesundheit1ID = table.Column<int>(type: "int", nullable: true),
                    Beobachtungen_Gesundheit2ID = table.Column<int>(type: "int", nullable: true),
                    Beobachtungen_Gesundheit3ID = table.Column<int>(type: "int", nullable: true),
                    Beobachtungen_Regie1ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltung1ID = table.Column<int>(type: "int", nullable: true),
                    Potientialentfaltung2ID = table.Column<int>(type: "int", nullable: true),
                    Sinnhaftigkeitempfindungen1_Nummerisch1ID = table.Column<int>(type: "int", nullable: true),
                    Sinnhaftigkeitempfindungen2_Nummerisch1ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeempfindungen1_Nummerisch1ID = table.Column<int>(type: "int", nullable: true),
                    Massnahmeempfindungen2_Numerische1ID = table.Column<int>(type: "int", nullable: true),
                    Positionierung1ID = table.Column<int>(type: "int", nullable: true),
                    Positionierung2ID = table.Column<int>(type: "int", nullable: true),
                    Positionierung3ID = table.Column<int>(type: "int", nullable: true),
                    DokumentID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key on ID works with the identity annotation above (seed 1, step 1), so
                    // the database hands out 1, 2, 3 and so on. Inserts leave ID out unless
                    // IDENTITY_INSERT is switched on for the table.
                    table.PrimaryKey("PK_Berichte", x => x.ID);
                    // Cascade means deleting a row in LIB.Dokumente also deletes every Berichte
                    // row whose DokumentID holds that row's ID. A null DokumentID links to nothing
                    // and is not checked, so such rows are never removed this way. A non-null
                    // value must match an existing Dokumente ID, or the insert or update fails.
                    table.ForeignKey(
                        name: "FK_Berichte_Dokumente_DokumentID",
                        column: x => x.DokumentID,
                        principalTable: "Dokumente",
                        principalColumn: "ID",
                        principalSchema: "LIB",
                        onDelete: ReferentialAction.Cascade);
                    // The same rule applies toward QBASE.Teilnahmeverlauf: removing a
                    // Teilnahmeverlauf row removes the Berichte rows that point at it. Because two
                    // cascading paths lead into this table, a Berichte row disappears when either
                    // of its referenced parent rows is deleted.
                    table.ForeignKey(
                        name: "FK_Berichte_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
