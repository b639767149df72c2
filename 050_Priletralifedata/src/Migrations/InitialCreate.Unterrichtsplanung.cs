/*
 * Defines an Entity Framework Core migration whose Up method creates the Unterrichtsplanung table
 * in one CreateTable call and whose Down method removes it again. The columns lambda fixes each
 * column's SQL type, length and nullability. The constraints lambda then adds the primary key and
 * four foreign keys. Up and Down are inverse steps, so applying and then reverting the migration
 * leaves the referenced tables untouched. Only the plan table itself and its constraints come and
 * go.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// Creates Unterrichtsplanung in the context's default schema, which the table does not name.
    /// It depends on AdressenBase and PersonenBase and Teilnahmeverlauf in QBASE and on EntryBase
    /// in ZALLELIO, so those must exist before Up runs.
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Five columns are declared non-nullable and given no default value: ID,
            // TAG_STATISTIK_GRUPPENBELEGUNG_ABGESETZT, LASTCHANGE, DO_NOT_SHOW and
            // ONLINE_SICHTBAR. Every insert must therefore supply them, and all other columns may
            // be left null. The key and reference columns are char(16) without Unicode, so they
            // share one fixed width with the ID columns they point at. The tinyint columns are
            // mapped to short, but the database only accepts 0 to 255. A count such as
            // ANZAHL_TEILNEHMER_AKTUELL set to 300 passes in C# and is rejected when saved.
            migrationBuilder.CreateTable(
                name: "Unterrichtsplanung",
                columns: table => new
                {
                    ID = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: false),
                    Mandant = table.Column<string>(type: "varchar(10)", unicode: false, maxLength: 10, nullable: true),
                    Username = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: true),
                    ClientId = table.Column<int>(type: "int", nullable: true),
                    ModelSTB = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    RevisionID = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    Status = table.Column<int>(type: "int", nullable: true),
                    StandortID = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    LehrkraftID = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    TeilnahmeverlaufID = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),

                    #region ModelStandard

                    BELEGUNG = table.Column<short>(type: "tinyint", nullable: true),
                    LATITUDE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    LONGITUDE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    VON_DEM = table.Column<DateTime>(type: "date", nullable: true),
                    BIS_DEN = table.Column<DateTime>(type: "date", nullable: true),
                    TERMIN_BEGINN = table.Column<DateTime>(type: "datetime", nullable: true),
                    TERMIN_ENDE = table.Column<DateTime>(type: "datetime", nullable: true),
                    ARCHIVIERT = table.Column<bool>(type: "bit", nullable: true),
                    MODELLDATEN = table.Column<string>(type: "json", nullable: true),
                    FK_ALLGEMEINE_STATISTIK_DATEN = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    FK_RECHNUNGS_STATISTIK_DATEN = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    IKEL_PREI_FORDERF_RICHTLINIE_ANERK = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    ABBRUCH_DATUM = table.Column<DateTime>(type: "date", nullable: true),
                    TERMINIERT_BIS = table.Column<DateTime>(type: "date", nullable: true),

                    GRUPPE = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    GRUPPE2 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    THEMA = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    GRUPPEN_RELEVANTE_ZIELE = table.Column<string>(type: "ntext", nullable: true),
                    IST_TEAL = table.Column<bool>(type: "bit", nullable: true),
                    FILTER_1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_3 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_4 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_5 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_6 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_7 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_8 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_9 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_10 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_11 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_12 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_13 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_14 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_15 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_16 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_17 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_18 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_19 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FILTER_20 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FK_BEZAHLMODELL_DATEN = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    TAGE_DER_WOCHE = table.Column<string>(type: "ntext", nullable: true),
                    ANZAHL_TEILNEHMER_ZIEL = table.Column<short>(type: "tinyint", nullable: true),
                    ANZAHL_TEILNEHMER_AKTUELL = table.Column<short>(type: "tinyint", nullable: true),
                    TEILNEHMER_UEBERSICHT_TEXT = table.Column<string>(type: "ntext", nullable: true),
                    TEILNEHMER_ABWESENHEIT = table.Column<string>(type: "json", nullable: true),
                    TAG_WORKFLOW_STEP = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    FK_WORKFLOW_STEP_USER = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    FK_WORKFLOW_STEP_GEAENDERTVON = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true),
                    WF_STEP_FALLBACK = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    WF_GROUP_FALLBACK = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    TIMESTAMP_LAST_CHANGE_WF_STEP = table.Column<DateTime>(type: "datetime", nullable: true),
                    TIMESTAMP_LAST_CHANGE_WF_GROUP = table.Column<DateTime>(type: "datetime", nullable: true),
                    TAG_STATISTIK_GRUPPENBELEGUNG_ABGESETZT = table.Column<bool>(type: "bit", nullable: false),
                    ANZAHL_TEILNEHMER_ABGESETZT = table.Column<short>(type: "tinyint", nullable: true),
                    DLOGIN_NAME_AENDERUNG_AKTUELLER_TEILNEHMER = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    AENDERUNG_AKTUELLER_TEILNEHMER = table.Column<short>(type: "tinyint", nullable: true),
                    LASTCHANGE = table.Column<DateTime>(type: "datetime", nullable: false),
                    BESCHREIBUNG = table.Column<string>(type: "ntext", nullable: true),
                    SYSLOGIN_NAME_AENDERUNG_AKTUELLER_TEILNEHMER = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    GROUP_ID_IMPORT = table.Column<int>(type: "int", nullable: true),
                    GROUP_NR_ANZEIGE = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    TAGE_ARCHIVIERUNGSFREIGABE = table.Column<string>(type: "ntext", nullable: true),
                    DO_NOT_SHOW = table.Column<bool>(type: "bit", nullable: false),
                    STUNDEN = table.Column<int>(type: "int", nullable: true),
                    ONLINE_SICHTBAR = table.Column<bool>(type: "bit", nullable: false),
                    CORPORATE_ID = table.Column<string>(type: "int", nullable: true)

                    #endregion

                },
                constraints: table =>
                {
                    // ID is both the primary key and a foreign key to ZALLELIO.EntryBase (below), so
                    // every row here shares its key with an existing base entry and the two tables
                    // relate one to one. An ID must exist in EntryBase before a plan row can be
                    // inserted.
                    table.PrimaryKey("PK_Unterrichtsplanung", x => x.ID);
                    // StandortID is the only foreign key here without an onDelete argument, so the
                    // builder's default of no action applies. An AdressenBase row that a plan
                    // still points at cannot be deleted until that plan is changed or removed. A
                    // plan whose StandortID is null is not checked against AdressenBase at all.
                    table.ForeignKey(
                        name: "FK_Unterrichtsplanung_AdressenBase_StandortID",
                        column: x => x.StandortID,
                        principalTable: "AdressenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE");

                    // Unlike the location key, this key cascades. Deleting a row in
                    // ZALLELIO.EntryBase deletes the plan row with the same ID in the same
                    // statement, so callers do not delete the plan first.
                    table.ForeignKey(
                        name: "FK_Unterrichtsplanung_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);

                    // Deleting a person in QBASE.PersonenBase also deletes every plan whose
                    // LehrkraftID names that person. For example, removing one teacher referenced
                    // by three plans removes all three plan rows. Their linked EntryBase rows are
                    // not removed by this, because that key cascades only from EntryBase toward
                    // this table.
                    table.ForeignKey(
                        name: "FK_Unterrichtsplanung_PersonenBase_LehrkraftID",
                        column: x => x.LehrkraftID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);

                    // Deleting a Teilnahmeverlauf row removes every plan that references it, just
                    // as the teacher key does. Plans with a null TeilnahmeverlaufID are
                    // unaffected. Together with the other two cascading keys, a plan row can
                    // disappear through a delete in any of three other tables.
                    table.ForeignKey(
                        name: "FK_Unterrichtsplanung_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes all plan rows together with its primary key and the four
            // foreign keys defined in Up, because those constraints belong to this table. The
            // referenced tables in QBASE and ZALLELIO and their rows stay in place.
            migrationBuilder.DropTable(
                name: "Unterrichtsplanung");
        }
    }
}
