/*
 * Creates the SQL Server table MaßnahmeergebnisseWeitereEntwicklung when the migration is applied
 * upward. Each row must belong to one Teilnahmeverlauf row, and can optionally point to a
 * Beendigungsgruende row, a Verbleibsgruende row and a FirmenBase row. The rest of the row is a
 * long run of status columns, most of them grouped in fours around one item. All four foreign keys
 * are created together with the table, so Beendigungsgruende and Verbleibsgruende in EMAW, and
 * FirmenBase and Teilnahmeverlauf in QBASE, must already exist when Up runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Most items follow one pattern: a base column, a required _Anzeigen bit, and nullable
            // _Kenntnis and _NachAustritt ints. Some items differ. ArbeitsverhaeltnisBisher has no
            // base column, and RahmenZurBeschaeftigungsaufnahme has only its _Kenntnis and
            // _NachAustritt columns. Erwerbsstatus adds _SVA, and the _Kenntnis and _NachAustritt
            // columns of EingliederungsbeihilfeGewaehrt are bit rather than int. The JAHR and
            // MONAT base columns are nullable ints. No column gets a default value, so every
            // insert has to supply each non-nullable column. The name strings must match the
            // mapped properties exactly, including the ß in the table name and the ss in
            // MassnahmeergebnisTeilnahmeverlaufID.
            migrationBuilder.CreateTable(
                name: "MaßnahmeergebnisseWeitereEntwicklung",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BeendigungsdatumDeklariert = table.Column<DateOnly>(type: "date", nullable: false),
                    BeendigungsdatumTatsaechlich = table.Column<DateOnly>(type: "date", nullable: false),
                    MassnahmeergebnisTeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    BeendigungsgrundID = table.Column<int>(type: "int", nullable: true),
                    VerbleibsgrundID = table.Column<int>(type: "int", nullable: true),
                    KontaktID = table.Column<int>(type: "int", nullable: true),
                    Erwerbsstatus = table.Column<int>(type: "int", nullable: false),
                    Erwerbsstatus_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Erwerbsstatus_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Erwerbsstatus_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Erwerbsstatus_SVA = table.Column<bool>(type: "bit", nullable: false),
                    ArbeitsverhaeltnisBisher_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    ArbeitsverhaeltnisBisher_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Schulbildung = table.Column<int>(type: "int", nullable: false),
                    Schulbildung_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Schulbildung_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Schulbildung_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Berufsausbildung = table.Column<int>(type: "int", nullable: false),
                    Berufsausbildung_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Berufsausbildung_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Berufsausbildung_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Arbeitslosmeldung = table.Column<int>(type: "int", nullable: false),
                    Arbeitslosmeldung_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Arbeitslosmeldung_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Arbeitslosmeldung_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    MittelfristigeBeschaeftigungsaufnahme = table.Column<int>(type: "int", nullable: false),
                    MittelfristigeBeschaeftigungsaufnahme_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    MittelfristigeBeschaeftigungsaufnahme_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    MittelfristigeBeschaeftigungsaufnahme_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    RahmenZurBeschaeftigungsaufnahme_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    RahmenZurBeschaeftigungsaufnahme_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    EingliederungsbeihilfeGewaehrt = table.Column<bool>(type: "bit", nullable: true),
                    EingliederungsbeihilfeGewaehrt_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    EingliederungsbeihilfeGewaehrt_Kenntnis = table.Column<bool>(type: "bit", nullable: true),
                    EingliederungsbeihilfeGewaehrt_NachAustritt = table.Column<bool>(type: "bit", nullable: true),
                    Arbeitslosengeld = table.Column<bool>(type: "bit", nullable: false),
                    Arbeitslosengeld_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Arbeitslosengeld_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Arbeitslosengeld_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Notstandshilfe = table.Column<bool>(type: "bit", nullable: false),
                    Notstandshilfe_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Notstandshilfe_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Notstandshilfe_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Sozialhilfe = table.Column<bool>(type: "bit", nullable: false),
                    Sozialhilfe_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Sozialhilfe_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Sozialhilfe_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Praktikum = table.Column<int>(type: "int", nullable: false),
                    Praktikum_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Praktikum_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Praktikum_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Dienstverhaeltnis = table.Column<int>(type: "int", nullable: false),
                    Dienstverhaeltnis_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Dienstverhaeltnis_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Dienstverhaeltnis_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Selbstaendig = table.Column<int>(type: "int", nullable: false),
                    Selbstaendig_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Selbstaendig_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Selbstaendig_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    Lehre = table.Column<int>(type: "int", nullable: false),
                    Lehre_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    Lehre_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    Lehre_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    SchulischeAusbildung = table.Column<int>(type: "int", nullable: false),
                    SchulischeAusbildung_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    SchulischeAusbildung_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    SchulischeAusbildung_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungJAHR = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    LGAPalterSozialversicherungJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungMONAT = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    LGAPalterSozialversicherungMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    LGAPalterSozialversicherungMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetrieb = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetrieb_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetrieb_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetrieb_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetrieb = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetrieb_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetrieb_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetrieb_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendig = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibSelbstaendig_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibSelbstaendig_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendig_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMOD = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungArbeiterkammerMOD_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungArbeiterkammerMOD_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMOD_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMOD = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMOD_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMOD_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMOD_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibSelbstaendigJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibSelbstaendigMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibSelbstaendigMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungArbeiterkammerMODJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungArbeiterkammerMODMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungArbeiterkammerMODMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungKollektivvertraglichLAKMODMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMOD = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebKVTAFMOD_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebKVTAFMOD_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMOD_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebKVTAFMODJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungBetriebKVTAFMODMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungBetriebKVTAFMODMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMOD = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMOD_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMOD_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMOD_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODJAHR = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODJAHR_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODJAHR_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODJAHR_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODMONAT = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODMONAT_Anzeigen = table.Column<bool>(type: "bit", nullable: false),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODMONAT_Kenntnis = table.Column<int>(type: "int", nullable: true),
                    VerbleibBeschaeftigungAndererBetriebKVTAFMODMONAT_NachAustritt = table.Column<int>(type: "int", nullable: true),
                    istLehre = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the ID column, which the identity annotation ("1, 1") fills
                    // starting at 1 and stepping by 1. For example, the first inserted row gets ID
                    // 1 and the second gets 2, so inserts must not set ID themselves. The
                    // constraint name is an explicit string. Renaming the table in the model later
                    // would not rename this constraint unless a migration does so. Any migration
                    // that drops or alters the key has to use this exact name.
                    table.PrimaryKey("PK_MaßnahmeergebnisseWeitereEntwicklung", x => x.ID);
                    // BeendigungsgrundID is nullable, so a row may have no Beendigungsgrund at
                    // all. A non-null value must match an existing ID in EMAW.Beendigungsgruende.
                    // No onDelete argument is given, so the migration builder's default of no
                    // action applies. Deleting a Beendigungsgruende row that is still referenced
                    // here is refused by SQL Server, rather than clearing or removing the rows
                    // that point to it.
                    table.ForeignKey(
                        name: "FK_MaßnahmeergebnisseWeitereEntwicklung_Beendigungsgruende_BeendigungsgrundID",
                        column: x => x.BeendigungsgrundID,
                        principalSchema: "EMAW",
                        principalTable: "Beendigungsgruende",
                        principalColumn: "ID");
                    // KontaktID is nullable and refers to QBASE.FirmenBase, not to a table named
                    // after contacts. Code that fills KontaktID therefore has to use a FirmenBase
                    // ID. Like the Beendigungsgrund link, it has no onDelete argument. As a
                    // result, a FirmenBase row that is still referenced here cannot be deleted
                    // until those rows are changed or removed.
                    table.ForeignKey(
                        name: "FK_MaßnahmeergebnisseWeitereEntwicklung_FirmenBase_KontaktID",
                        column: x => x.KontaktID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // This is the only required link and the only one set to cascade.
                    // MassnahmeergebnisTeilnahmeverlaufID is non-nullable, so every row needs an
                    // existing QBASE.Teilnahmeverlauf ID at insert time. Deleting that
                    // Teilnahmeverlauf row deletes the dependent rows here with it. For example,
                    // deleting Teilnahmeverlauf 7 removes every row whose
                    // MassnahmeergebnisTeilnahmeverlaufID is 7. No unique constraint is declared
                    // on this column, so several rows may share one Teilnahmeverlauf.
                    table.ForeignKey(
                        name: "FK_MaßnahmeergebnisseWeitereEntwicklung_Teilnahmeverlauf_MassnahmeergebnisTeilnahmeverlaufID",
                        column: x => x.MassnahmeergebnisTeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // VerbleibsgrundID is nullable and refers to EMAW.Verbleibsgruende, with the
                    // default no-action delete rule, just like the Beendigungsgrund link. A
                    // referenced Verbleibsgruende row must stay in place while rows here use it.
                    // Null is always accepted, and any other value must match an existing ID. This
                    // table is created without a schema argument, so it does not inherit EMAW or
                    // QBASE from the tables it points to.
                    table.ForeignKey(
                        name: "FK_MaßnahmeergebnisseWeitereEntwicklung_Verbleibsgruende_VerbleibsgrundID",
                        column: x => x.VerbleibsgrundID,
                        principalSchema: "EMAW",
                        principalTable: "Verbleibsgruende",
                        principalColumn: "ID");
                });
        }
    }
}
