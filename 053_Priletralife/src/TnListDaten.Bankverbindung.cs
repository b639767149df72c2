/*
 * Declares report columns about a person as properties whose CustomData attributes carry the SQL
 * select expression, any JOIN or OUTER APPLY text that expression needs, a display category and a
 * sort position. Most properties are plain holders. The group column merges group names from
 * DynGruppen with a CHAR(30)-separated name list produced by its SQL. The health-insurance name
 * and the formatted IBAN columns are computed from other properties named in Combine, and the SQL
 * aliases for those columns match the property names. Bank data comes from three OUTER APPLY
 * subqueries, each picking at most one non-deleted bank row per person by a different
 * NutzungsartID bit test.
 */
using System;
using System.Linq;
using System.Text;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
    /// <summary>
    /// Reads the import database name straight from the person row aliased ps, so it needs no JOIN
    /// entry.
    /// </summary>
    [CustomData(Name = "Import-Datenquelle", Titel = "Importquelle", SQLField = "ps.TechDatenV5DbName", Kategorie = "Stammdaten", SortOrder = 1770)]
    public string Ql5Db { get; set; }

    /// <summary>
    /// The correlated subquery prefixes every distinct country adjective of the person's
    /// non-deleted citizenships with ", ", concatenates them through FOR XML PATH, and STUFF
    /// removes the first two characters; for example ", deutsch, polnisch" becomes "deutsch,
    /// polnisch". With no citizenship rows the subquery yields NULL, and STUFF keeps it NULL.
    /// </summary>
    [CustomData(SQLField = "STUFF((SELECT DISTINCT ', '+[Laender].Adjektiv FROM [Common].[Laender] JOIN [QBASES].[Staatsangehörigkeiten] ON [Laender].ID = [Staatsangehörigkeiten].LandID WHERE [Staatsangehörigkeiten].[PersonID] = ps.ID AND [Staatsangehörigkeiten].TechDatenGeloescht = 0 FOR XML PATH ('')),1,2,'')", Kategorie = "Stammdaten", SortOrder = 1780)]
    public string Staatsangehörigkeit { get; set; }

    [CustomData
    (
       SQLField = @"STUFF(REPLACE((
SELECT DISTINCT CHAR(30)+[FilterCategoriesBase].Bezeichnung 
FROM [FILTER].[FilterCategoriesBase] 
JOIN [FILTER].[TeilnehmerfilterReg] ON [FilterCategoriesBase].ID = [TeilnehmerfilterReg].KategorieID 
WHERE [TeilnehmerfilterReg].[PersonID] = ps.ID 
      AND ([TeilnehmerfilterReg].[TeilnahmeverlaufID] IS NULL OR 
           EXISTS (SELECT grtv.ID 
                   FROM [QBASE].[Teilnahmeverlauf] AS grtv 
                   WHERE grtv.ID = [TeilnehmerfilterReg].[TeilnahmeverlaufID] 
                         AND grtv.TechDatenGeloescht = 0 AND grtv.TechDatenArchiviert = 0 
                         AND (grtv.AuftragID IS NULL 
                              OR (EXISTS (SELECT grva.ID FROM [QBASE].[Auftraege] AS grva 
                                          WHERE grva.ID = grtv.AuftragID AND grva.TechDatenGeloescht = 0 AND grva.TechDatenArchiviert = 0)
                                 )
                             )
                   )
          ) 
      AND [FilterCategoriesBase].TechDatenGeloescht = 0 
      AND [FilterCategoriesBase].IstDynamischerFilter = 0 
      AND (TeilnehmerfilterReg.ZeitraumVon IS NULL OR TeilnehmerfilterReg.ZeitraumVon < @StichtagNext) AND (TeilnehmerfilterReg.ZeitraumBis IS NULL OR TeilnehmerfilterReg.ZeitraumBis >= @Stichtag)
FOR XML PATH ('')), '&#x1E;', CHAR(30)), 1, 1, '')",
       SQLFieldTV = @"STUFF(REPLACE((
SELECT DISTINCT CHAR(30)+[FilterCategoriesBase].Bezeichnung 
FROM [FILTER].[FilterCategoriesBase] 
JOIN [FILTER].[TeilnehmerfilterReg] ON [FilterCategoriesBase].ID = [TeilnehmerfilterReg].KategorieID 
WHERE ([TeilnehmerfilterReg].[TeilnahmeverlaufID] = tv.ID 
      OR ([TeilnehmerfilterReg].[TeilnahmeverlaufID] IS NULL 
      AND [TeilnehmerfilterReg].[PersonID] = ps.ID)) 
      AND [FilterCategoriesBase].TechDatenGeloescht = 0 
      AND [FilterCategoriesBase].IstDynamischerFilter = 0 
      AND (TeilnehmerfilterReg.ZeitraumVon IS NULL OR TeilnehmerfilterReg.ZeitraumVon < @StichtagNext) AND (TeilnehmerfilterReg.ZeitraumBis IS NULL OR TeilnehmerfilterReg.ZeitraumBis >= @Stichtag)
FOR XML PATH ('')), '&#x1E;', CHAR(30)), 1, 1, '')",
       Kategorie = "Stammdaten", SortOrder = 1790
    )]
    public string Gruppen
    {
        // Returns the merged, sorted, comma-separated text that the setter built, not the raw
        // CHAR(30) list.
        get
        {
            return _GruppenIntern;
        }
        // Replaces the incoming value with the merged result, so reading the property never gives
        // back exactly what was assigned.
        set
        {
            // Asks DynGruppen for groups by TnID and TvID, passing true as the third argument when
            // TvID is 0. The group kind is the first match of Teilnehmer, Fälle, Mitarbeiter and
            // Mitglieder, and null if none of the filter checks match. The names of those groups
            // are joined with the names split from the assigned value, where null counts as no
            // names. Duplicates are removed and the rest sorted. For example, a group "B" plus the
            // value "C␞A␞B" gives "A, B, C".
            _GruppenIntern =
            DynGruppen.GetGruppenByIDs
            (
                 TnID,
                 TvID,
                 TvID == 0,
                 TeilnehmerFilter.IsTeilnehmer() ? GruppenArt.Teilnehmer : (TeilnehmerFilter.IsFälle() ? GruppenArt.Fälle : (TeilnehmerFilter.IsMitarbeiter() ? GruppenArt.Mitarbeiter
                 : (TeilnehmerFilter.IsMitglieder() ? GruppenArt.Mitglieder : null)))
            )
            .Select(x => x.Bezeichnung)
            .Concat(value?.Split((char)30) ?? Array.Empty<string>())
            .Distinct()
            .OrderBy(x => x)
            .Aggregate(new StringBuilder(), (sb, s) =>
             {
                 // The separator is added only when the builder already holds text. An empty
                 // assigned string splits into one empty name that sorts first and adds nothing,
                 // so the result never begins with ", ".
                 if (sb.Length > 0)
                 {
                     sb.Append(", ");
                 }
                 sb.Append(s);
                 return sb;
             },
            sb => sb.ToString());
        }
    }

    /// <summary>
    /// The LEFT OUTER JOIN keeps persons without a PersonenInfos row, giving them a null number.
    /// </summary>
    [CustomData(SQLField = "psi.SVNr", Titel = "SV-Nr.", Kategorie = "Stammdaten - Weitere Infos", JOIN = new[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 1800)]
    public string Sozialversicherungsnummer { get; set; }
    /// <summary>
    /// Computed from the two name parts, which the SQL aliases to the property names listed in
    /// Combine. Null parts concatenate as empty text, so two null parts give " " trimmed to "", and
    /// a missing second part leaves no trailing space.
    /// </summary>
    [CustomData(Name = "Krankenkasse", Kategorie = "Stammdaten - Weitere Infos", Combine = new[] { nameof(Krankenkasse1), nameof(Krankenkasse2) }, SQLField = "kk.FirmennameName1 as Krankenkasse1,kk.FirmennameName2 as Krankenkasse2", JOIN = new[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as kk ON kk.ID = psi.KrankenkasseID AND kk.TechDatenGeloescht = 0 " }, SortOrder = 1810)]
    public string Krankenkasse => (Krankenkasse1 + " " + Krankenkasse2).Trim();
    /// <summary>
    /// Filled through the alias Krankenkasse1 in the Krankenkasse column's SQL and read only by the
    /// computed Krankenkasse property.
    /// </summary>
    public string Krankenkasse1 { get; set; }
    public string Krankenkasse2 { get; set; }
    /// <summary>
    /// Uses the same two joins as the Krankenkasse column. The insurer join also requires
    /// kk.TechDatenGeloescht = 0, so a deleted insurer gives null here rather than dropping the
    /// person.
    /// </summary>
    [CustomData(Name = "Kk: Kurzname", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kk.Anzeigename", JOIN = new[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as kk ON kk.ID = psi.KrankenkasseID AND kk.TechDatenGeloescht = 0 " }, SortOrder = 1820)]
    public string Anzeigename { get; set; }
    [CustomData(Name = "Kk: Mitglieds-Nr.", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkMitgliedsNr", JOIN = new[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 1830)]
    public string KrankenkasseNummer { get; set; }
    /// <summary>
    /// Unlike the person-level columns, this joins the profile through tv.ID and carries
    /// UseStichtag, so its value depends on the course record chosen for the row. The profile join
    /// skips deleted profiles and leaves null when none exists.
    /// </summary>
    [CustomData(Name = "Schulabschluss", UseStichtag = true, Kategorie = "Teilnehmerprofil", SQLField = "tpr.Bildungsabschluss", JOIN = new[] { "TV", "LEFT OUTER JOIN EMAW.Teilnehmerprofil as tpr ON tpr.TeilnahmeverlaufID = tv.ID AND tpr.TechDatenGeloescht = 0 " }, SortOrder = 1840)]
    public string Schulabschluss { get; set; }
    /// <summary>
    /// The Bezugsperson join has no TechDatenGeloescht condition, unlike the insurer join above, so
    /// a deleted contact's name is still shown.
    /// </summary>
    [CustomData(Name = "Bezugsperson", Kategorie = "Stammdaten - Weitere Infos", SQLField = "bzp.Anzeigename", JOIN = new[] { "LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as bzp on tni.BezugspersonID = bzp.ID " }, SortOrder = 1850)]
    public string Bezugsperson { get; set; }

    /// <summary>
    /// Primary account: among the person's non-deleted bank rows with bit 1 set in NutzungsartID,
    /// TOP(1) with ORDER BY bank.ID DESC takes the highest ID. Every bkv column repeats this exact
    /// OUTER APPLY text, so a change to the selection has to be made in each of them. OUTER APPLY
    /// keeps persons without such a row, whose bkv columns come back null.
    /// </summary>
    [CustomData(Name = "Primäres Konto: Bezeichnung", Titel = "Kontobezeichnung", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.Bezeichnung", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1860)]
    public string BankBez { get; set; }
    [CustomData(Name = "Primäres Konto: Institut", Titel = "Institut", ToolTip = "Kontoführendes Institut", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.Institut", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1870)]
    public string Bank { get; set; }
    [CustomData(Name = "Primäres Konto: Inhaber", Titel = "Inhaber", ToolTip = "Inhaber des Kontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.Kontoinhaber", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1880)]
    public string BankInhaber { get; set; }
    [CustomData(Name = "Primäres Konto: Kontonummer", Titel = "Kontonummer", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.Kontonummer", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1890)]
    public string BankKontonummer { get; set; }
    [CustomData(Name = "Primäres Konto: Bankleitzahl", Titel = "Bankleitzahl", ToolTip = "Bankleitzahl, national", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.Bankleitzahl", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1900)]
    public string BankBankleitzahl { get; set; }
    [CustomData(Name = "Primäres Konto: IBAN", Titel = "IBAN", ToolTip = "Internationale Kontonummer", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.IBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1910)]
    public string BankIBAN { get; set; }
    /// <summary>
    /// The SQL aliases bkv.IBAN to BankIBAN so that the Combine source is filled even when only
    /// this column is chosen. The getter formats BankIBAN and passes null through unchanged.
    /// </summary>
    [CustomData(Name = "Primäres Konto: IBAN (formatiert)", Titel = "IBAN", ToolTip = "Internationale Kontonummer, formatiert",	Kategorie = "Stammdaten - Bankverbindungen", Combine = new[] { nameof(BankIBAN) }, SQLField = "bkv.IBAN as BankIBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1920)]
    public string BankIBAN4 => BankIBAN?.ToFormattedIBAN();
    [CustomData(Name = "Primäres Konto: BIC", Titel = "BIC", ToolTip = "Bankleizahl, international",	Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.SWIFT", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1930)]
    public string BankSWIFT { get; set; }
    /// <summary>
    /// Nullable because the OUTER APPLY yields no row for persons without a primary account, so
    /// null means no account rather than no mandate.
    /// </summary>
    [CustomData(Name = "Primäres Konto: SEPA-Mandat", Titel = "SEPA", ToolTip = "SEPA-Lastschriftmandat liegt vor", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.KontoSepaLastschriftmandat", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1940)]
    public bool? BankSEPAMandat { get; set; }
    [CustomData(Name = "Primäres Konto: Datum SEPA-Mandat", Titel = "Datum", ToolTip = "Tag der Ausstellung des SEPA-Lastschriftmandats", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "bkv.KontoSepaLastschriftmandatDatum", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 1 = 1		ORDER BY bank.ID DESC) as bkv " }, SortOrder = 1950)]
    public DateTime? BankSEPADatum { get; set; }

    /// <summary>
    /// Direct-debit account: rows qualify when bit 1 or bit 2 of NutzungsartID is set (&amp; 3 &gt;
    /// 0). Sorting by NutzungsartID descending before ID means a row with the higher flag value
    /// wins. For example, a row with value 2 beats a newer row with value 1, and among equal values
    /// the highest ID wins. All lbv columns share this exact text.
    /// </summary>
    [CustomData(Name = "Lastschriftkonto: Bezeichnung", Titel = "Kontobezeichnung", ToolTip = "Kontoname für das Lastschriftkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.Bezeichnung", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 1960)]
    public string LKontoBezeichnung { get; set; }
    [CustomData(Name = "Lastschriftkonto: Institut", Titel = "Institut", ToolTip = "Kontoführendes Institut des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.Institut", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 1970)]
    public string LKontoInstitut { get; set; }
    [CustomData(Name = "Lastschriftkonto: Inhaber", Titel = "Inhaber", ToolTip = "Inhaber des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.Kontoinhaber", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 1980)]
    public string LKontoInhaber { get; set; }
    [CustomData(Name = "Lastschriftkonto: Kontonummer", Titel = "Kontonummer", ToolTip = "Kontonummer des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.Kontonummer", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 1990)]
    public string LKontoKontonr { get; set; }
    [CustomData(Name = "Lastschriftkonto: Bankleitzahl", Titel = "Bankleitzahl", ToolTip = "Nationale Bankleitzahl des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.Bankleitzahl", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2000)]
    public string LKontoBlz { get; set; }
    [CustomData(Name = "Lastschriftkonto: IBAN", Titel = "IBAN", ToolTip = "Internationale Kontonummer des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.IBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2010)]
    public string LKontoIBAN { get; set; }
    /// <summary>
    /// Like the primary-account variant, LKontoIBAN is selected under its property name so the
    /// formatted getter has its source; null stays null.
    /// </summary>
    [CustomData(Name = "Lastschriftkonto: IBAN (formatiert)", Titel = "IBAN", ToolTip = "Internationale, formatierte Kontonummer des Lastschriftkontos",	Kategorie = "Stammdaten - Bankverbindungen", Combine = new[] { nameof(LKontoIBAN) }, SQLField = "lbv.IBAN as LKontoIBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2020)]
    public string LKontoIBAN4 => LKontoIBAN?.ToFormattedIBAN();
    [CustomData(Name = "Lastschriftkonto: BIC", Titel = "BIC", ToolTip = "Internationale Bankleizahl des Lastschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.SWIFT", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2030)]
    public string LKontoBIC { get; set; }
    /// <summary>
    /// Comes from the same lbv row as the other direct-debit columns, so it describes the account
    /// chosen by the flag-then-ID ordering.
    /// </summary>
    [CustomData(Name = "Lastschriftkonto: SEPA-Mandat", Titel = "SEPA", ToolTip = "SEPA-Lastschriftmandat für das Lastschriftkonto liegt vor", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.KontoSepaLastschriftmandat", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2040)]
    public bool? LKontoSEPAMandat { get; set; }
    [CustomData(Name = "Lastschriftkonto: Datum SEPA-Mandat", Titel = "Datum", ToolTip = "Tag der Ausstellung des SEPA-Lastschriftmandats für das Lastschriftkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "lbv.KontoSepaLastschriftmandatDatum", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 3 > 0	ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as lbv " }, SortOrder = 2050)]
    public DateTime? LKontoSEPADatum { get; set; }

    /// <summary>
    /// Credit account: rows qualify when bit 1 or bit 4 of NutzungsartID is set (&amp; 5 &gt; 0),
    /// with the same higher-flag-first, then highest-ID choice. For example, a row with value 4
    /// beats one with value 1. All gbv columns share this exact text.
    /// </summary>
    [CustomData(Name = "Gutschriftkonto: Bezeichnung", Titel = "Kontobezeichnung", ToolTip = "Kontoname für das Gutschriftkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.Bezeichnung", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2060)]
    public string GKontoBezeichnung { get; set; }
    [CustomData(Name = "Gutschriftkonto: Institut", Titel = "Institut", ToolTip = "Kontoführendes Institut des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.Institut", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2070)]
    public string GKontoInstitut { get; set; }
    [CustomData(Name = "Gutschriftkonto: Inhaber", Titel = "Inhaber", ToolTip = "Inhaber des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.Kontoinhaber", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2080)]
    public string GKontoInhaber { get; set; }
    [CustomData(Name = "Gutschriftkonto: Kontonummer", Titel = "Kontonummer", ToolTip = "Kontonummer des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.Kontonummer", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2090)]
    public string GKontoKontonr { get; set; }
    [CustomData(Name = "Gutschriftkonto: Bankleitzahl", Titel = "Bankleitzahl", ToolTip = "Nationale Bankleitzahl des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.Bankleitzahl", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2100)]
    public string GKontoBlz { get; set; }
    [CustomData(Name = "Gutschriftkonto: IBAN", Titel = "IBAN", ToolTip = "Internationale Kontonummer des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.IBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2110)]
    public string GKontoIBAN { get; set; }
    /// <summary>
    /// The SQL aliases gbv.IBAN as GKontoIBAN, the Combine source that the getter formats; a person
    /// without a qualifying row gets null.
    /// </summary>
    [CustomData(Name = "Gutschriftkonto: IBAN (formatiert)", Titel = "IBAN", ToolTip = "Internationale, formatierte Kontonummer des Gutschriftkontos",	Kategorie = "Stammdaten - Bankverbindungen", Combine = new[] { nameof(GKontoIBAN) }, SQLField = "gbv.IBAN as GKontoIBAN", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2120)]
    public string GKontoIBAN4 => GKontoIBAN?.ToFormattedIBAN();
    [CustomData(Name = "Gutschriftkonto: BIC", Titel = "BIC", ToolTip = "Internationale Bankleizahl des Gutschriftkontos", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.SWIFT", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2130)]
    public string GKontoBIC { get; set; }
    /// <summary>
    /// Read from the gbv row, so it reflects whichever account the credit-account ordering picked,
    /// and it is null when no row qualifies.
    /// </summary>
    [CustomData(Name = "Gutschriftkonto: SEPA-Mandat", Titel = "SEPA", ToolTip = "SEPA-Lastschriftmandat für das Gutschriftkonto liegt vor", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.KontoSepaLastschriftmandat", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2140)]
    public bool? GKontoSEPAMandat { get; set; }
    [CustomData(Name = "Gutschriftkonto: Datum SEPA-Mandat", Titel = "Datum", ToolTip = "Tag der Ausstellung des SEPA-Lastschriftmandats für das Gutschriftkonto", Kategorie = "Stammdaten - Bankverbindungen", SQLField = "gbv.KontoSepaLastschriftmandatDatum", JOIN = new[] { "OUTER APPLY (SELECT TOP(1) * FROM QCASH.Bankverbindungen as bank WHERE bank.PersonID = ps.ID AND bank.TechdatenGeloescht = 0 AND bank.NutzungsartID & 5 > 0		ORDER BY bank.NutzungsartID DESC, bank.ID DESC) as gbv " }, SortOrder = 2150)]
    public DateTime? GKontoSEPADatum { get; set; }

}
