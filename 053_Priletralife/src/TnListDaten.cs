/*
 * Holds the per-row state and the SQL building blocks for a row of a list query read for one
 * reference day. The constructor sets Stichtag, the dictionaries act as int-keyed caches that live
 * as long as the instance, and the string constants are FROM-clause and scalar-subquery fragments.
 * Nearly every fragment refers to the aliases tv and ps. Many also read aliases that other
 * fragments introduce, so a query built from them must place each fragment after the ones whose
 * aliases it uses. Date-bound fragments expect @Stichtag and @StichtagNext on the command, and the
 * two Merkmal templates need a filter field ID substituted for {0} before use.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Raldero.Types;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Priletra.life
{
    public partial class TnListDaten : Raldero.Types.ITnListDaten, IDisposable
    {
        /// <summary>
        /// Reference day for the row; the parameterless constructor leaves it at default(DateTime),
        /// and only the constructor taking a nullable argument assigns it.
        /// </summary>
        private DateTime Stichtag;

        public TnListDaten()
        {
        }

        /// <summary>
        /// A row read for the given reference day (the list query's Stichtag); without one, today.
        /// </summary>
        public TnListDaten(DateTime? Stichtag)
        {
            // A null argument becomes DateTime.Today, which has a zero time of day, so passing
            // null gives the same value as passing today's date at midnight.
            this.Stichtag = Stichtag ?? DateTime.Today;
        }
        #region cache für langlebige Dictionary
        /// <summary>
        /// Each cache is created empty through a collection expression; readonly fixes only the
        /// dictionary reference, so entries can still be added and replaced for as long as the
        /// instance lives.
        /// </summary>
        private readonly Dictionary<int, string> _Zuständigkeiten = [];
        private readonly Dictionary<int, object> _FilterFelder = [];
        private readonly Dictionary<int, object> _PsFilterFelder = [];
        private readonly Dictionary<int, object> _MgFilterFelder = [];
        private readonly Dictionary<int, string> _TnRefnummern = [];
        private readonly Dictionary<int, string> _AuRefnummern = [];
        private readonly Dictionary<int, string> _MdRefnummern = [];
        /// <summary>
        /// These three map an int key to a further int-keyed dictionary of objects, so a lookup
        /// needs both keys and the inner dictionary has to exist before values can be stored in it.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, object>> _RessourcenFF = [];
        private readonly Dictionary<int, Dictionary<int, object>> _Ressourcen = [];
        private readonly Dictionary<int, Dictionary<int, object>> _CustomPage = [];
        /// <summary>
        /// The Merkmal caches store object values, so a reader has to cast each value back to the
        /// type that was put in.
        /// </summary>
        private readonly Dictionary<int, object> _KkHaMerkmal = [];
        private readonly Dictionary<int, object> _SdHaMerkmal = [];
        private readonly Dictionary<int, object> _SdKaMerkmal = [];
        private readonly Dictionary<int, object> _DFSMerkmal = [];
        private readonly Dictionary<int, object> _MASMerkmal = [];
        private readonly Dictionary<int, object> _DebitorHaMerkmal = [];
        private readonly Dictionary<int, object> _DebitorApHaMerkmal = [];
        private readonly Dictionary<int, object> _MasBetrHaMerkmal = [];
        private readonly Dictionary<int, object> _MasBetrApHaMerkmal = [];
        private readonly Dictionary<int, object> _PraktikaHaMerkmal = [];
        private readonly Dictionary<int, object> _PraktikaApHaMerkmal = [];
        private readonly Dictionary<int, object> _BetreuerKaMerkmal = [];
        private readonly Dictionary<int, object> _AusbHaMerkmal = [];
        private readonly Dictionary<int, object> _AusbApHaMerkmal = [];
        private readonly Dictionary<int, object> _AktSchuleMerkmal = [];
        private readonly Dictionary<int, object> _LastSchuleMerkmal = [];
        #endregion

        #region Merkmal SQL statements
        /// <summary>
        /// Template for a scalar subquery, with the filter field ID substituted for both
        /// composite-format {0} placeholders. Non-blank entries get ord 1 (LTRIM/RTRIM makes an
        /// all-space value count as blank) and the field's StandardWert gets ord 2, so TOP(1) ORDER
        /// BY ord returns an entry when one exists and the default otherwise. An entry counts when
        /// it belongs to the person with a null TeilnahmeverlaufID, or to the current tv row while
        /// ps.ID is listed in QBASE.MandantenMitarbeiter. COLLATE gives both branches of the UNION
        /// ALL one collation.
        /// </summary>
        internal const string SelectSdMerkmaleEintrag = "(SELECT TOP(1) Eintrag " +
            "FROM (SELECT Eintrag, 1 AS ord " +
                  "FROM FILTER.FilterfelderTn as fftn " +
                  "WHERE ((fftn.PersonID = ps.ID AND fftn.TeilnahmeverlaufID IS NULL) OR (fftn.TeilnahmeverlaufID = tv.ID AND ps.ID IN (SELECT ID FROM QBASE.MandantenMitarbeiter))) " +
                    "AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' " +
                  "UNION ALL " +
                  "Select StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord " +
                  "FROM FILTER.Filterfelder WHERE ID = {0}) as _ " +
            "ORDER BY ord)";

        /// <summary>
        /// Same fallback scheme as SelectSdMerkmaleEintrag, but only entries tied to the current tv
        /// row count, so a value stored at person level is ignored and the default is returned.
        /// Example: if the only entry is a single space, it is filtered out and StandardWert is
        /// returned; if StandardWert is null as well, the subquery yields null.
        /// </summary>
        internal const string SelectTnMerkmaleEintrag = "(SELECT TOP(1) Eintrag " +
            "FROM (SELECT Eintrag, 1 AS ord " +
                  "FROM FILTER.FilterfelderTn as fftn " +
                  "WHERE fftn.TeilnahmeverlaufID = tv.ID AND fftn.FilterfeldID = {0} AND LTRIM(RTRIM(fftn.Eintrag)) <> '' " +
                  "UNION ALL " +
                  "SELECT StandardWert COLLATE Latin1_General_CI_AS AS Eintrag, 2 AS ord " +
                  "FROM FILTER.Filterfelder WHERE ID = {0}) as _ " +
            "ORDER BY ord)";
        #endregion

        #region SQL statements

        /// <summary>
        /// Unlike the other FROM_ constants, this holds only the token TV, not a join clause.
        /// </summary>
        internal const string FROM_TVerlauf = "TV";
        /// <summary>
        /// A plain LEFT OUTER JOIN like this one returns one output row per match, so a person with
        /// two non-deleted, non-archived memberships would appear twice; the OUTER APPLY fragments
        /// with TOP(1) return at most one row.
        /// </summary>
        internal const string FROM_Mitgliedschaft = "LEFT OUTER JOIN QCLUB.Mitgliedschaften as mg ON ps.ID = mg.MitgliedPersonID AND mg.TechdatenGeloescht = 0 AND mg.TechdatenArchiviert = 0 ";
        /// <summary>
        /// A deleted or archived order fails the ON condition, which leaves the auf columns null
        /// instead of dropping the tv row; FROM_AuftragTyp, FROM_AuftragStandort and FROM_Produkt
        /// read auf and must come after this fragment.
        /// </summary>
        internal const string FROM_Auftrag = "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ";
        internal const string FROM_AuftragTyp = "LEFT OUTER JOIN QBASE.AuftraegeTypen as aut ON auf.TypID = aut.ID ";
        private const string FROM_AuftragStandort = "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename " +
            "FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID " +
            "WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (" +
                "SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab " +
                                               "UNION " +
                                               "SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo " +
                                               "WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ " +
                "ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ";
        internal const string FROM_Produkt = "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ";
        private const string FROM_TeilnehmerMaßnahmedaten = "LEFT OUTER JOIN ZALLELIO.TeilnehmerMaßnahmedaten as tnm ON tnm.TeilnahmeverlaufID = tv.ID ";
        /// <summary>
        /// Joins the staff member of every Zustaendigkeit of the tv row whose
        /// Zustaendigkeiten.InternArt is 1, exposing the PersonenBase columns as pb beside
        /// TeilnahmeverlaufID; several matching assignments yield several rows.
        /// FROM_TeilnehmerPrimärerBetreuerBenutzer and FROM_TeilnehmerPrimärerBetreuerKA read pb.ID
        /// and must follow it.
        /// </summary>
        private const string FROM_TeilnehmerPrimärerBetreuer = "LEFT OUTER JOIN (SELECT pbtz.TeilnahmeverlaufID,pbp.* " +
                                                                              "FROM QBASE.TeilnehmerZustaendigkeiten as pbtz " +
                                                                                  "JOIN QBASE.ZustaendigkeitenBase as pbzb ON pbtz.ID = pbzb.ID " +
                                                                                  "JOIN QBASE.Zustaendigkeiten as pbza ON pbza.ID = pbzb.ZustaendigkeitID " +
                                                                                  "JOIN QBASE.PersonenBase as pbp ON pbp.ID = pbzb.MitarbeiterID " +
                                                                              "WHERE pbzb.TechDatenGeloescht = 0 AND pbza.InternArt = 1 AND pbp.TechDatenGeloescht = 0) as pb ON pb.TeilnahmeverlaufID = tv.ID ";
        private const string FROM_TeilnehmerPrimärerBetreuerBenutzer = "LEFT OUTER JOIN SEC.[User] as pbu ON pbu.ID = pb.ID ";
        /// <summary>
        /// Uses the staff member's address flagged IstKorrespondenzanschrift rather than the main
        /// address.
        /// </summary>
        private const string FROM_TeilnehmerPrimärerBetreuerKA = "LEFT OUTER JOIN (SELECT pbpa.PersonID,pbab.* FROM QBASE.PersonenAdressen as pbpa JOIN QBASE.AdressenBase as pbab ON pbpa.ID = pbab.ID WHERE pbab.TechdatenGeloescht = 0 AND pbab.IstKorrespondenzanschrift = 1) as pbad ON pbad.PersonID = pb.ID ";
        private const string FROM_Personinfo = "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ";
        private const string FROM_Teilnehmerinfo = "LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID ";

        /// <summary>
        /// Each bank fragment takes the person's non-deleted bank connections whose NutzungsartID
        /// passes a bit test and returns at most one of them. Here &amp; 1 = 1 requires the lowest
        /// bit, and among several rows the highest ID wins.
        /// </summary>
        private const string FROM_Bankverbindung = "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank " +
            "WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1" +
            "ORDER BY bank.ID DESC) as bkv ";
        /// <summary>
        /// &amp; 3 &gt; 0 keeps a row when either of the two lowest bits is set, and NutzungsartID
        /// DESC then prefers the larger value. Example: rows with 1 and 2 both pass (1 &amp; 3 = 1,
        /// 2 &amp; 3 = 2) and the row with 2 is returned; on equal values the highest ID wins.
        /// </summary>
        private const string FROM_LBankverbindung = "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank " +
            "WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0" +
            "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv ";
        /// <summary>
        /// Same scheme with mask 5: values 1, 4 and 5 pass, while 2 does not because 2 &amp; 5 = 0.
        /// </summary>
        private const string FROM_GBankverbindung = "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank " +
            "WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0" +
            "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv ";
        /// <summary>
        /// Same scheme with mask 9: values 1 and 8 pass, while 2 and 4 give 0 and are left out.
        /// </summary>
        private const string FROM_ABankverbindung = "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank " +
            "WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 9 > 0" +
            "ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as abv ";
        /// <summary>
        /// Reads psi.KrankenkasseID, so FROM_Personinfo must come earlier; FROM_KrankenkasseAdresse
        /// uses the same ID to join the company's main address.
        /// </summary>
        private const string FROM_Krankenkasse = "LEFT OUTER JOIN QBASE.FirmenBase as kk ON kk.ID = psi.KrankenkasseID AND kk.TechDatenGeloescht = 0 ";
        private const string FROM_KrankenkasseAdresse = "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID ";
        private const string FROM_Schuldaten = "LEFT OUTER JOIN ZALLELIO.Schuldaten as sd ON sd.TeilnehmerID = ps.ID AND sd.TechdatenGeloescht = 0 ";
        /// <summary>
        /// Person's main address as ad; FROM_Adresse2 is the same join over
        /// IstKorrespondenzanschrift, under the alias ad2.
        /// </summary>
        private const string FROM_Adresse = "LEFT OUTER JOIN (SELECT pad.PersonID,ad.* FROM QBASE.PersonenAdressen as pad JOIN QBASE.AdressenBase as ad ON ad.ID = pad.ID WHERE ad.TechdatenGeloescht = 0 AND ad.IstHauptanschrift = 1) as ad ON ad.PersonID = ps.ID ";
        private const string FROM_Adresse2 = "LEFT OUTER JOIN (SELECT pad2.PersonID,ad2.* FROM QBASE.PersonenAdressen as pad2 JOIN QBASE.AdressenBase as ad2 ON ad2.ID = pad2.ID WHERE ad2.TechdatenGeloescht = 0 AND ad2.IstKorrespondenzanschrift = 1) as ad2 ON ad2.PersonID = ps.ID ";

        /// <summary>
        /// Reads tst, so it must follow FROM_TVStufe.
        /// </summary>
        internal const string FROM_TVStufeStandort = "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 ";
        internal const string FROM_TVStufe =
            "OUTER APPLY (\r\n" +
            "    SELECT TOP(1) *\r\n" +
            "    FROM (\r\n" +
            "        SELECT *,\r\n" +
            "            ROW_NUMBER() OVER (\r\n" +
            "                ORDER BY\r\n" +
            "                    -- 1. Zeitraum-Kategorisierung\r\n" +
            "                    CASE\r\n" +
            "                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n" +
            "                            CASE\r\n" +
            "                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n" +
            "                                ELSE 1 -- abgelaufen\r\n" +
            "                            END\r\n" +
            "                        ELSE 2 -- zukünftig\r\n" +
            "                    END,\r\n" +
            "                    -- 2. zuletzt begonnene bevorzugen\r\n" +
            "                    tvst.RealerZeitraumVon DESC,\r\n" +
            "                    tvst.RealerZeitraumBis ASC,\r\n" +
            "                    tvst.GeplanterZeitraumVon DESC,\r\n" +
            "                    tvst.GeplanterZeitraumBis ASC\r\n" +
            "            ) AS rn\r\n" +
            "        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n" +
            "        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n" +
            "          AND tvst.TechdatenGeloescht = 0\r\n" +
            "    ) ranked\r\n" +
            "    WHERE rn = 1\r\n" +
            ") AS tst ";

        /// <summary>
        /// Maps the chosen stage to its order stage through tst.AuftraegeStufenID, so FROM_TVStufe
        /// must be in the query first.
        /// </summary>
        private const string FROM_AuftragStufe = "LEFT OUTER JOIN QBASE.AuftraegeStufen as ast ON tst.AuftraegeStufenID = ast.ID AND ast.TechdatenGeloescht = 0 ";
        private const string FROM_EmawDaten = "LEFT OUTER JOIN EMAW.TeilnehmerEmawDaten as ted ON ted.RegistrierungID = tv.ID ";
        /// <summary>
        /// Requires FROM_EmawDaten, which supplies ted.EintrittID.
        /// </summary>
        private const string FROM_Eintrittsmeldung = "LEFT OUTER JOIN EMAW.Ereignisse as eei ON EreignisID = ted.EintrittID ";
        private const string FROM_Auftragsziel = "LEFT OUTER JOIN ZALLELIO.Massnahmeziele as mz ON mz.TeilnahmeverlaufID = tv.ID AND mz.TechdatenGeloescht = 0 ";
        /// <summary>
        /// Only result rows with a null TeilnahmeverlaufAbschnittID are joined.
        /// </summary>
        private const string FROM_AuftragErgebnis = "LEFT OUTER JOIN ZALLELIO.Massnahmeergebnisse as me ON me.TeilnahmeverlaufID = tv.ID AND TeilnahmeverlaufAbschnittID IS NULL ";
        internal const string FROM_WeitereEntwicklungOhneStichtag = "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID ORDER BY mwe.GültigAb DESC) as we ";
        internal const string FROM_WeitereEntwicklung = "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ";
        /// <summary>
        /// When a we row exists, its KontaktID is used, otherwise me.VermittlungBetriebID. The
        /// switch tests we.ID, so a we row with a null KontaktID leaves vmb null rather than
        /// falling back to me. FROM_VermitlungBetriebAdresse and FROM_Verbleibsgrund use the same
        /// CASE, so FROM_AuftragErgebnis and one WeitereEntwicklung fragment must come first.
        /// </summary>
        private const string FROM_VermitlungBetrieb = "LEFT OUTER JOIN QBASE.FirmenBase as vmb ON vmb.ID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END AND vmb.TechdatenGeloescht = 0 ";
        private const string FROM_VermitlungBetriebAdresse = "LEFT OUTER JOIN (SELECT vba.FirmaID,vbb.* FROM QBASE.FirmenAdressen as vba JOIN QBASE.AdressenBase as vbb ON vba.ID = vbb.ID WHERE vbb.TechDatenGeloescht = 0 AND vbb.IstHauptanschrift = 1) as vba ON vba.FirmaID = CASE WHEN we.ID IS NULL THEN me.VermittlungBetriebID ELSE we.KontaktID END ";
        private const string FROM_Verbleibsgrund = "LEFT OUTER JOIN EMAW.Verbleibsgruende as mvg ON mvg.ID = CASE WHEN we.ID IS NULL THEN me.VerbleibsgrundID ELSE we.VerbleibsgrundID END ";
        private const string FROM_Beendigungsgrund = "LEFT OUTER JOIN EMAW.Beendigungsgruende as mbg ON mbg.ID = me.BeendigungsgrundID ";
        private const string FROM_TeilnehmerProfil = "LEFT OUTER JOIN EMAW.Teilnehmerprofil as tpr ON tpr.TeilnahmeverlaufID = tv.ID AND tpr.TechDatenGeloescht = 0 ";

        /// <summary>
        /// Joins every non-deleted SchuldatenBase row flagged IstAktuell that belongs to the person
        /// through any of the three subtype tables, so two current rows give two output rows. The
        /// institute, address and subtype fragments that follow read sdb.
        /// </summary>
        private const string FROM_AktSchule = "LEFT OUTER JOIN ZALLELIO.SchuldatenBase as sdb ON " +
                                                     "sdb.TechDatenGeloescht = 0 AND " +
                                                     "sdb.IstAktuell = 1 AND " +
                                                     "(EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                                     "EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                                     "EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = sdb.ID AND SchuldatenTeilnehmerID = ps.ID)) ";
        private const string FROM_AktSchuleInstitut = "LEFT OUTER JOIN QBASE.FirmenBase as asi ON asi.ID = sdb.InstitutID AND asi.TechDatenGeloescht = 0 ";
        private const string FROM_AktSchuleInstitutAdresse = "LEFT OUTER JOIN (SELECT aiaf.FirmaID,aia.* " +
            "FROM QBASE.FirmenAdressen as aiaf JOIN QBASE.AdressenBase as aia ON aia.ID = aiaf.ID " +
            "WHERE aia.TechDatenGeloescht = 0 AND aia.IstHauptanschrift = 1) as aia ON aia.FirmaID = asi.ID ";
        /// <summary>
        /// Each sdb row is joined to all three subtype tables by ID; the columns of any subtype
        /// without a row of that ID come back null.
        /// </summary>
        private const string FROM_AktSchuleAllg = "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as als ON als.ID = sdb.ID ";
        private const string FROM_AktSchuleBeruf = "LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as brs ON brs.ID = sdb.ID ";
        private const string FROM_AktSchuleAkad = "LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as aak ON aak.ID = sdb.ID ";
        /// <summary>
        /// Picks the most recent school record before the current one. base runs over the person's
        /// non-deleted records with a Status in the listed set, and abase over the person's current
        /// records. base qualifies when its key date (Abschlussdatum, else ZeitraumVon, else
        /// ZeitraumBis, else the low literal) is below abase's (ZeitraumVon, else Abschlussdatum,
        /// else ZeitraumBis, else the high literal). An undated base record also needs a lower ID
        /// than abase. Example: with the current record starting on day 200, records finished on
        /// day 150 and day 250 leave only day 150. Without a current record, lsd stays null.
        /// </summary>
        private const string FROM_LastSchule = "OUTER APPLY (SELECT TOP(1) base.* " +
                    "FROM ZALLELIO.SchuldatenBase as base, ZALLELIO.SchuldatenBase as abase " +
                    "WHERE base.TechDatenGeloescht = 0 AND " +
                                "(EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = base.ID AND SchuldatenTeilnehmerID = ps.ID)) AND " +
                                "base.[Status] IN (2,3,5,6,7) AND " +
                                "abase.IstAktuell = 1 AND " +
                                "abase.TechDatenGeloescht = 0 AND " +
                                "(EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID) OR " +
                                "EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch WHERE ID = abase.ID AND SchuldatenTeilnehmerID = ps.ID)) AND " +
                                "CASE " +
                                    "WHEN NOT base.Abschlussdatum IS NULL THEN base.Abschlussdatum " +
                                    "WHEN NOT base.ZeitraumVon IS NULL THEN base.ZeitraumVon " +
                                    "WHEN NOT base.ZeitraumBis IS NULL THEN base.ZeitraumBis " +
                                    "ELSE '1.1.1753' END < CASE " +
                                    "WHEN NOT abase.ZeitraumVon IS NULL THEN abase.ZeitraumVon " +
                                    "WHEN NOT abase.Abschlussdatum IS NULL THEN abase.Abschlussdatum " +
                                    "WHEN NOT abase.ZeitraumBis IS NULL THEN abase.ZeitraumBis " +
                                    "ELSE '31.12.9999' END AND " +
                                "CASE WHEN NOT base.ZeitraumVon IS NULL THEN 0 " +
                                    "WHEN NOT base.Abschlussdatum IS NULL THEN 0 " +
                                    "WHEN NOT base.ZeitraumBis IS NULL THEN 0 " +
                                    "ELSE base.ID END < abase.ID " +
                "ORDER BY " +
                    "base.Abschlussdatum DESC, " +
                    "base.ZeitraumVon DESC, " +
                    "base.ZeitraumBis DESC, " +
                    "base.ID DESC) as lsd ";
        /// <summary>
        /// Reads lsd, so FROM_LastSchule must come first; the address and subtype joins below
        /// mirror the ones for the current school.
        /// </summary>
        private const string FROM_LastSchuleInstitut = "LEFT OUTER JOIN QBASE.FirmenBase as lsi ON lsi.ID = lsd.InstitutID AND lsi.TechDatenGeloescht = 0 ";
        private const string FROM_LastSchuleInstitutAdresse = "LEFT OUTER JOIN (SELECT liaf.FirmaID,lia.* " +
            "FROM QBASE.FirmenAdressen as liaf JOIN QBASE.AdressenBase as lia ON lia.ID = liaf.ID " +
            "WHERE lia.TechDatenGeloescht = 0 AND lia.IstHauptanschrift = 1) as lia ON lia.FirmaID = lsi.ID ";
        private const string FROM_LastSchuleAllg = "LEFT OUTER JOIN ZALLELIO.SchuldatenAllgemein as las ON las.ID = lsd.ID ";
        private const string FROM_LastSchuleBeruf = "LEFT OUTER JOIN ZALLELIO.SchuldatenBeruflich as lbs ON lbs.ID = lsd.ID ";
        private const string FROM_LastSchuleAkad = "LEFT OUTER JOIN ZALLELIO.SchuldatenAkademisch as lak ON lak.ID = lsd.ID ";

        internal const string FROM_AktPrakt = "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ";
        /// <summary>
        /// Also uses the alias prt, so a query takes only one of the two internship fragments. This
        /// one compares against CURRENT_TIMESTAMP, which includes the time of day, and accepts
        /// Status 1 only. The Betrieb and Ansprechpartner fragments that follow read prt, and papa
        /// reads pap.
        /// </summary>
        internal const string FROM_AktPraktOhneStichtag = "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon <= CURRENT_TIMESTAMP) AND (prp.ZeitraumBis is NULL OR prp.ZeitraumBis >= CURRENT_TIMESTAMP) AND prp.Status = 1 ORDER BY prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ";
        private const string FROM_AktPraktBetrieb = "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ";
        private const string FROM_AktPraktBetriebAdresse = "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID ";
        private const string FROM_AktPraktBetriebAP = "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 ";
        private const string FROM_AktPraktBetriebAPAdresse = "LEFT OUTER JOIN (SELECT tapa.PersonID,taaa.* FROM QBASE.PersonenAdressen as tapa JOIN QBASE.AdressenBase as taaa ON taaa.ID = tapa.ID WHERE taaa.TechdatenGeloescht = 0 AND taaa.IstHauptanschrift = 1) as papa ON papa.PersonID = pap.ID ";

        /// <summary>
        /// Joins every non-deleted training record of the person flagged IstAktuell; the company,
        /// the contact person and their addresses chain off bab, abe and aap in that order.
        /// </summary>
        private const string FROM_AktAusbildung = "LEFT OUTER JOIN ZALLELIO.BerufsdatenAusbildungen as bab ON bab.BerufsdatenTeilnehmerID = ps.ID AND bab.TechDatenGeloescht = 0 AND bab.IstAktuell = 1 ";
        private const string FROM_AktAusbildungBetrieb = "LEFT OUTER JOIN QBASE.FirmenBase as abe ON abe.ID = bab.AusbildungsbetriebID AND abe.TechDatenGeloescht = 0 ";
        private const string FROM_AktAusbildungBetriebAdresse = "LEFT OUTER JOIN (SELECT afa.FirmaID,aba.* FROM QBASE.FirmenAdressen as afa JOIN QBASE.AdressenBase as aba ON aba.ID = afa.ID WHERE aba.TechDatenGeloescht = 0 AND aba.IstHauptanschrift = 1) as aba ON aba.FirmaID = abe.ID ";
        private const string FROM_AktAusbildungAnsprech = "LEFT OUTER JOIN QBASE.PersonenBase as aap ON aap.ID = bab.AnsprechpartnerBetriebID AND aap.TechDatenGeloescht = 0 ";
        private const string FROM_AktAusbildungAnsprechAdresse = "LEFT OUTER JOIN (SELECT apa.PersonID,aaa.* FROM QBASE.PersonenAdressen as apa JOIN QBASE.AdressenBase as aaa ON aaa.ID = apa.ID WHERE aaa.TechdatenGeloescht = 0 AND aaa.IstHauptanschrift = 1) as aaa ON aaa.PersonID = aap.ID ";

        /// <summary>
        /// Takes one working-time record with HatRegelarbeitszeit = 0 that applies through the tv
        /// row, its order, the order's MandantenID or the MandantenId listed for tv.TeilnehmerID,
        /// and that overlaps the reference window. In SQL Server an ascending sort puts a null
        /// FirmaID first and then a null AuftragID, so records without a company or order outrank
        /// bound ones. Among equal rows, a dated start beats an open one, and the earliest start
        /// wins.
        /// </summary>
        private const string FROM_AktArbeitszeiten = "OUTER APPLY (SELECT TOP(1) taz.* FROM QBASE.Arbeitszeiten as taz WHERE (taz.TeilnahmeverlaufID = tv.ID OR taz.AuftragID = tv.AuftragID OR taz.FirmaID IN (SELECT MandantenID FROM QBASE.Auftraege WHERE ID = tv.AuftragID UNION ALL SELECT MandantenId FROM QBASE.MandantenMitarbeiter WHERE ID = tv.TeilnehmerID)) AND (taz.GültigkeitszeitraumVon IS NULL OR taz.GültigkeitszeitraumVon < @StichtagNext) AND (taz.GültigkeitszeitraumBis IS NULL OR taz.GültigkeitszeitraumBis >= @Stichtag) AND taz.TechDatenGeloescht = 0 AND taz.HatRegelarbeitszeit = 0 ORDER BY taz.FirmaID, taz.AuftragID, CASE WHEN taz.GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, taz.GültigkeitszeitraumVon) as abz ";

        /// <summary>
        /// Chooses one attendance key flagged IstUrlaubSchlüssel: the order's key (ord 1) when
        /// there is one, else the key of the Mandant linked to tv.TeilnehmerID (ord 2).
        /// SELECT_Urlaub and SELECT_UrlaubZR match attendance rows against awk.keyid, so this
        /// fragment has to be in the FROM clause. When neither key exists, keyid is null and no
        /// attendance row matches.
        /// </summary>
        private const string FROM_UrlaubKey = "OUTER APPLY (SELECT TOP(1) keyid FROM (SELECT TOP(1) ID as keyid, 1 AS ord " +
                                                            "FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm " +
                                                            "WHERE asm.AuftragID = tv.AuftragID AND asm.IstUrlaubSchlüssel = 1 " +
                                                            "UNION ALL SELECT TOP(1) asm.ID as keyid, 2 AS ord " +
                                                            "FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm " +
                                                                "JOIN QBASE.MandantenMitarbeiter as mmi ON mmi.MandantenId = asm.MandantID " +
                                                            "WHERE mmi.ID = tv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as _ ORDER BY ord) as awk ";
        private const string FROM_UrlaubZR = "LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID, " +
                                "MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@Stichtag), 1, 1))) as ZeitraumVon, " +
                                "MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@Stichtag), 12, 31))) as ZeitraumBis, " +
                                "SUM(CASE WHEN Urlaub.ID IS NULL THEN 0.0 WHEN Tage2 IS NULL THEN Tage + 0.0 ELSE Tage2 END) as Tage " +
                            "FROM QBASE.Teilnahmeverlauf " +
                                "LEFT OUTER JOIN QBASE.Urlaub ON " +
                                    "Urlaub.PersonID = Teilnahmeverlauf.ID AND " +
                                    "Urlaub.TechDatenGeloescht = 0 AND " +
                                    "Richtung = 0 AND " +
                                    "Urlaub.ZeitraumVon < @StichtagNext AND " +
                                    "Urlaub.ZeitraumBis >= @Stichtag " +
                            "WHERE Teilnahmeverlauf.TechDatenGeloescht = 0 " +
                            "GROUP BY Teilnahmeverlauf.ID) as uzr ON uzr.ID = tv.ID ";

        private const string SELECT_Urlaubgenemigt = "ISNULL((SELECT " +
                "SUM(CASE WHEN (Tage2 IS NULL) THEN (Tage+0.0) ELSE Tage2 END) as Tage " +
            "FROM QBASE.Urlaub " +
            "WHERE TechDatenGeloescht = 0 and Richtung = 0 " +
                "AND PersonID = tv.ID " +
                "AND ZeitraumVon < @StichtagNext " +
            "GROUP BY PersonID), 0)";


        private const string SELECT_Urlaub = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) " +
        "FROM ("+
            "SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub "+
            "FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z "+
                "JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid)"+
                "JOIN (SELECT TOP(1) ID,MandantID FROM (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID,1 AS ord FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID,2 AS ord FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as midx ORDER BY ord) as mid ON tv.ID = mid.ID "+
                "LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 "+
            "WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT ID FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))))"+
                " OR (EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0"+
                    " AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))"+
                ") AND NOT EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0"+
                    " AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis)))"+
                " AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum)"+
            " GROUP BY awt.TeilnahmeverlaufID) as u "+
            "FULL OUTER JOIN (SELECT PersonID,SUM(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE (Tage+0.0) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, ZeitraumVon, @StichtagNext) ELSE Tage2 END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 "+
                " AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumVon < @StichtagNext GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID "+
        "WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0)";

        private const string SELECT_UrlaubZR = "ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END) " +
        "FROM (" +
            "SELECT awt.TeilnahmeverlaufID,SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub " +
            "FROM (SELECT awt.Datum,MAX(awt.LetzteAenderung) as LetzteAenderung FROM ZALLELIO.AnwesenheitTn as awt WHERE awt.TeilnahmeverlaufID = tv.ID AND awt.Datum >= uzr.ZeitraumVon AND awt.Datum < @StichtagNext GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z " +
                "JOIN ZALLELIO.AnwesenheitTn as awt ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid) " +
                "JOIN (SELECT TOP(1) ID,MandantID FROM (SELECT TOP(1) tv.ID,Auftraege.MandantenID AS MandantID,1 AS ord FROM QBASE.Auftraege WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID UNION ALL SELECT TOP(1) tv.ID,MandantenMitarbeiter.MandantenId as MandantID,2 AS ord FROM QBASE.MandantenMitarbeiter WHERE MandantenMitarbeiter.ID = ps.ID) as midx ORDER BY ord) as mid ON tv.ID = mid.ID "+
                "LEFT OUTER JOIN QBASE.Feiertage as ft ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1 "+
            "WHERE ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND NOT EXISTS (SELECT 1 FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (FirmaID IS NULL OR EXISTS (SELECT * FROM QBASE.ArbeitszeitenTage WHERE ArbeitszeitID = Arbeitszeiten.ID AND ArbeitszeitenTage.TechDatenGeloescht = 0)) AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))))" +
                " OR (EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0"+
                    " AND ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR (IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))"+
                ") AND NOT EXISTS (SELECT 1 FROM QBASE.ArbeitszeitenTage JOIN (SELECT TOP(1) * FROM QBASE.Arbeitszeiten WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)) ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z ON ArbeitszeitenTage.ArbeitszeitID = z.ID WHERE ArbeitszeitenTage.TechDatenGeloescht = 0"+
                    " AND IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis)))"+
                " AND NOT EXISTS (SELECT ID FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum)"+
            " GROUP BY awt.TeilnahmeverlaufID) as u "+
            "FULL OUTER JOIN (SELECT PersonID,SUM(Urlaub) as Urlaub FROM (SELECT PersonID,(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN (Tage+0.0) > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE (Tage+0.0) END) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @StichtagNext) THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @StichtagNext) > DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) THEN DATEDIFF(day, uzr.ZeitraumVon, @StichtagNext) ELSE DATEDIFF(day, ZeitraumVon, @StichtagNext) END) ELSE (CASE WHEN Tage2 > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis) ELSE Tage2 END) END) END) as Urlaub FROM QBASE.Urlaub WHERE TechDatenGeloescht = 0 "+
                " AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumBis >= uzr.ZeitraumVon AND ZeitraumVon < @StichtagNext) as x GROUP BY PersonID) as u2 ON u.TeilnahmeverlaufID = u2.PersonID "+
        "WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0)";

        private const string FROM_Letztepruefung = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS lzp ";
        /// <summary>
        /// Static and declared without an initializer, so it holds null until assigned; the same
        /// holds for the other three Prüfungsarten arrays.
        /// </summary>
        private static Raldero.Types.Enums.Prüfungsarten[] _Hauptschulprüfungen;
        private const string FROM_Hauptschulpruefung = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (1, 2) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS hpe ";
        private static Raldero.Types.Enums.Prüfungsarten[] _Zwischenpruefungen;
        private const string FROM_Zwischenpruefung = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (3, 4, 8, 9) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS zpe ";
        private static Raldero.Types.Enums.Prüfungsarten[] _Abschlusspruefungen;
        private const string FROM_Abschlusspruefung = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (5, 6, 10, 11) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS ape ";
        private const string FROM_Probezeit = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart = 12 AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS pbz ";
        private static Raldero.Types.Enums.Prüfungsarten[] _Gesellenprüfungen;
        private const string FROM_Gesellenpruefung = "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID AND lpe.TechDatenGeloescht = 0 AND lp.Pruefungsart IN (13, 14) AND lp.[Datum] < @StichtagNext ORDER BY lp.Datum DESC) AS gsp ";

        /// <summary>
        /// tv.DebitorID selects an order-debitor row, and that row's DebitorID is the company
        /// joined by FROM_DebitorFirma and FROM_DebitorAdr; the latter uses the correspondence
        /// address.
        /// </summary>
        private const string FROM_Debitor = "LEFT OUTER JOIN QCASH.AuftraegeDebitoren as deb ON deb.ID = tv.DebitorID ";
        private const string FROM_DebitorFirma = "LEFT OUTER JOIN QBASE.FirmenBase as dfb ON dfb.ID = deb.DebitorID ";
        private const string FROM_DebitorAdr = "LEFT OUTER JOIN (SELECT dbfa.FirmaId,dbaa.* FROM QBASE.FirmenAdressen as dbfa JOIN QBASE.AdressenBase as dbaa ON dbaa.ID = dbfa.ID WHERE dbaa.TechdatenGeloescht = 0 AND dbaa.IstKorrespondenzanschrift = 1) as dad ON dad.FirmaId = deb.DebitorID ";
        /// <summary>
        /// The contact person must match tv.DebitorAnsprechpartnerID and also be listed as a
        /// contact of the debitor company, so a contact stored under another company leaves dap
        /// null; FROM_DebitorAPAdr reads dap.
        /// </summary>
        private const string FROM_DebitorAP = "LEFT OUTER JOIN (SELECT dapak.KontakteId,dappb.* FROM QBASE.KontakteAnsprechpartner as dapak JOIN QBASE.PersonenBase as dappb ON dappb.ID = dapak.ID WHERE dappb.TechdatenGeloescht = 0) as dap ON dap.ID = tv.DebitorAnsprechpartnerID AND dap.KontakteId = deb.DebitorID ";
        private const string FROM_DebitorAPAdr = "LEFT OUTER JOIN (SELECT dapa.PersonID,daaa.* FROM QBASE.PersonenAdressen as dapa JOIN QBASE.AdressenBase as daaa ON daaa.ID = dapa.ID WHERE daaa.TechdatenGeloescht = 0 AND daaa.IstHauptanschrift = 1) as dpa ON dpa.PersonID = dap.ID ";

        /// <summary>
        /// Same chain as the debitor fragments, but keyed directly by tv.BetreuungKontaktID. Here
        /// the contact must match tv.BetreuungKontaktAnsprechpartnerID and belong to that company
        /// before maa can find its address.
        /// </summary>
        private const string FROM_Massnahmebetreuung = "LEFT OUTER JOIN QBASE.FirmenBase as mbf ON mbf.ID = tv.BetreuungKontaktID ";
        private const string FROM_MassnahmebetreuungAdr = "LEFT OUTER JOIN (SELECT mbfa.FirmaId,mbaa.* FROM QBASE.FirmenAdressen as mbfa JOIN QBASE.AdressenBase as mbaa ON mbaa.ID = mbfa.ID WHERE mbaa.TechdatenGeloescht = 0 AND mbaa.IstKorrespondenzanschrift = 1) as mba ON mba.FirmaId = tv.BetreuungKontaktID ";
        private const string FROM_MassnahmebetreuungAP = "LEFT OUTER JOIN (SELECT mbapk.KontakteId,mbapb.* FROM QBASE.KontakteAnsprechpartner as mbapk JOIN QBASE.PersonenBase as mbapb ON mbapb.ID = mbapk.ID WHERE mbapb.TechdatenGeloescht = 0) as map ON map.ID = tv.BetreuungKontaktAnsprechpartnerID AND map.KontakteId = tv.BetreuungKontaktID ";
        private const string FROM_MassnahmebetreuungAPAdr = "LEFT OUTER JOIN (SELECT mbpa.PersonID,mbapa.* FROM QBASE.PersonenAdressen as mbpa JOIN QBASE.AdressenBase as mbapa ON mbapa.ID = mbpa.ID WHERE mbapa.TechdatenGeloescht = 0 AND mbapa.IstHauptanschrift = 1) as maa ON maa.PersonID = map.ID ";

        private const string FROM_BerufsDaten = "LEFT OUTER JOIN ZALLELIO.Berufsdaten as bd ON bd.TeilnehmerID = ps.ID ";

        /// <summary>
        /// Takes the qualification with the largest Reihenfolge that the person holds through a
        /// school record of any of the three kinds or through a training record's
        /// AkademischerAbschlussID, counting only records with Status 2.
        /// </summary>
        private const string FROM_BestAbsEr = "OUTER APPLY (SELECT TOP(1) * FROM QBASE.Schulabschluesse as bass WHERE bass.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status = 2) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status = 2) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status = 2) OR EXISTS (SELECT * FROM ZALLELIO.BerufsdatenAusbildungen as bdata WHERE bdata.AkademischerAbschlussID = bass.ID AND bdata.BerufsdatenTeilnehmerID = ps.ID AND bdata.TechDatenGeloescht = 0 AND bdata.Status = 2)) ORDER BY bass.Reihenfolge DESC) as bas ";
        /// <summary>
        /// Like FROM_BestAbsEr, but with Status &lt;= 2 and the alias abas, so both fragments can
        /// be used together. Example: a record with Status 1 for a higher Reihenfolge shows up in
        /// abas but not in bas.
        /// </summary>
        private const string FROM_BestAbsAn = "OUTER APPLY (SELECT TOP(1) * FROM QBASE.Schulabschluesse as bass WHERE bass.TechDatenGeloescht = 0 AND (EXISTS (SELECT * FROM ZALLELIO.SchuldatenAllgemein as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenBeruflich as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) OR EXISTS (SELECT * FROM ZALLELIO.SchuldatenAkademisch as sdsub JOIN ZALLELIO.SchuldatenBase as sdbase ON sdsub.ID = sdbase.ID WHERE sdbase.SchulabschlussID = bass.ID AND sdsub.SchuldatenTeilnehmerID = ps.ID AND sdbase.TechDatenGeloescht = 0 AND sdbase.Status <= 2) OR EXISTS (SELECT * FROM ZALLELIO.BerufsdatenAusbildungen as bdata WHERE bdata.AkademischerAbschlussID = bass.ID AND bdata.BerufsdatenTeilnehmerID = ps.ID AND bdata.TechDatenGeloescht = 0 AND bdata.Status <= 2)) ORDER BY bass.Reihenfolge DESC) as abas ";
        #endregion

        #region IDisposable
        /// <summary>
        /// Initialized to false; it belongs to the class's IDisposable implementation.
        /// </summary>
        private bool disposedValue = false;
        #endregion

        /// <summary>
        /// This field and _Pflegegrad both start as null until assigned.
        /// </summary>
        private string _GruppenIntern;
        private int? _Pflegegrad;
    }
}
