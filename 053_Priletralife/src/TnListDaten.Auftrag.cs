/*
 * Declares report columns on the participant list, one property per column, each with a CustomData
 * attribute that supplies its label, tooltip, category, sort position, display format, SQL
 * expression and the join fragments that expression needs. The join lists start with the token
 * "TV" followed by literal SQL, and properties that read the same alias (tvs, auf/prd, dfs) repeat
 * identical fragment text. Properties with UseStichtag have SQL that reads @Stichtag or
 * @StichtagNext, so their values depend on the key date. The dfs join chooses the order's site by
 * taking the order's own StandortID (Ab NULL) together with every non-deleted Durchführungsort
 * starting before @StichtagNext, then keeping the row with the latest start. AuftragStrasse is
 * computed rather than set: its SQLField aliases two columns to the names listed in Combine, and
 * the getter joins those two properties with a space and trims, so a missing house number yields
 * the street alone.
 */
using System;
using Raldero.Types;
namespace Priletra.life;

public partial class TnListDaten : ITnListDaten, IDisposable
{
    /// <summary>
    /// Faxnummer der Maßnahmestätte von einem teilnehmer.
    /// </summary>
    [CustomData(
        Name = "MAS: Fax",
        ToolTip = "Maßnahmestandort Fax",
        Titel = "MAS Fax",
        UseStichtag = true, 
        SQLField = "tvs.KommunikationTelefax",
        Kategorie = "Maßnahmedaten",
        JOIN = [
            "TV",
            "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst ",
            "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "
        ],
        SortOrder = 240)]
    public string TVFax { get; set; }
    
    [CustomData(
        Name = "MAS: E-Mail 1",
        ToolTip = "Maßnahmestandort E-Mail 1",
        Titel = "MAS E-Mail 1",
        UseStichtag = true, 
        Kategorie = "Maßnahmedaten",
        SQLField = "tvs.KommunikationEMail1",
        JOIN = [
            "TV",
            "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst ",
            "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "
        ],
        SortOrder = 250)]
    public string TVEMail1 { get; set; }

    /// <summary>
    /// E-Mail 2 uses the same OUTER APPLY and tvs join text as Fax and E-Mail 1, so all three
    /// resolve to the same stage and site. If the ranking in one copy differs from the others, one
    /// row can show contact data from different sites. Under SQL Server ordering, a NULL
    /// RealerZeitraumVon sorts last under DESC. Among stages of equal rank, a stage with no real
    /// start therefore loses to one that has a start. SortOrder 260 places this column right after
    /// E-Mail 1 (250) and before the funding dates.
    /// </summary>
    [CustomData(
        Name = "MAS: E-Mail 2",
        ToolTip = "Maßnahmestandort E-Mail 2",
        Titel = "MAS E-Mail 2",
        UseStichtag = true, 
        Kategorie = "Maßnahmedaten",
        SQLField = "tvs.KommunikationEMail2",
        JOIN = [
            "TV",
            "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst ",
            "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "
        ],
        SortOrder = 260)]
    public string TVEMail2 { get; set; }

    
    /// <summary>
    /// Förderdauer von
    /// </summary>
    [CustomData(
        Name = "Förderdauer von",
        UseStichtag = true, 
        Kategorie = "Maßnahmedaten",
        SQLField = "tv.FoerderZeitraumVon",
        JOIN = [ "TV" ],
        StringFormat = "{0:d}",
        SortOrder = 270)]
    public DateTime? FoerderdauerVon { get; set; }
    
    /// <summary>
    /// Förderdauer bis
    /// </summary>
    [CustomData(
        Name = "Förderdauer bis",
        UseStichtag = true, 
        Kategorie = "Maßnahmedaten",
        SQLField = "tv.FoerderZeitraumBis",
        JOIN = [ "TV" ],
        StringFormat = "{0:d}",
        SortOrder = 280)]
    public DateTime? FoerderdauerBis { get; set; }
    
    /// <summary>
    /// Rechtskreis eines teilnehmers.
    /// </summary>
    [CustomData(
        Name = "Rechtskreis", 
        Kategorie = "Stammdaten - Weitere Infos",
        SQLField = "tni.Rechtskreis",
        JOIN = [ "LEFT OUTER JOIN QBASE.TeilnehmerInfos as tni ON tni.TeilnehmerID = ps.ID " ],
        SortOrder = 290)]
    public string Rechtskreis { get; set; }
    
    /// <summary>
    /// Beginn einer tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Maßnahmeeinstieg",
        UseStichtag = true, 
        Titel = "Einstieg",
        Kategorie = "Maßnahmedaten",
        SQLField = "tv.ZeitraumVon",
        JOIN = [ "TV" ],
        StringFormat = "{0:d}",
        SortOrder = 300)]
    public DateTime? AuftragBegin { get; set; }

    /// <summary>
    /// Ende einer tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Maßnahmeausstieg",
        UseStichtag = true, 
        Titel = "Ausstieg",
        Kategorie = "Maßnahmedaten",
        SQLField = "tv.ZeitraumBis",
        JOIN = [ "TV" ],
        StringFormat = "{0:d}",
        SortOrder = 310)]
    public DateTime? AuftragEnde { get; set; }
    
    /// <summary>
    /// Kurzname des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Produkt", 
        ToolTip = "Produkt (kurz)",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Kurzbezeichnung",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 320)]
    public string Produkt { get; set; }
    
    /// <summary>
    /// Bezeichnung des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Produkt Bezeichnung",
        Titel = "Produkt",
        ToolTip = "Produkt (lang)",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Bezeichnung",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 330)]
    public string ProduktName { get; set; }
    
    /// <summary>
    /// Produkt-Nr. des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Produktnummer", 
        UseStichtag = true, 
        Titel = "Produkt-Nr.", 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.ProduktNr",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 340)]
    public string ProduktNr { get; set; }
    
    /// <summary>
    /// Kostenstelle des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Kostenstelle",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.KostenstelleStr",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 350)]
    public string Kostenstelle { get; set; }
    
    /// <summary>
    /// Kostenträger des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Kostenträger",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.KostentraegerStr",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 360)]
    public string Kostentraeger { get; set; }

    /// <summary>
    /// Kostenkonto des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Kostenkonto",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Kostenkonto",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 370)]
    public int? Kostenkonto { get; set; }
    
    /// <summary>
    /// Erlöskonto des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Erlöskonto",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Erlöskonto",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 380)]
    public int? Erlöskonto { get; set; }

    /// <summary>
    /// Preis des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Preis", 
        StringFormat = "C2",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Preis",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 390)]
    public decimal? Preis { get; set; }
    
    /// <summary>
    /// Einheit des Produkts der tament Maßnahme.
    /// </summary>
    [CustomData(
        Name = "Einheit",
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "prd.Einheit",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN QBASE.Produkte as prd ON prd.ID = auf.ProdukteID AND prd.TechdatenGeloescht = 0 AND prd.TechdatenArchiviert = 0 ",
        ],
        SortOrder = 400)]
    public string Einheit { get; set; }

    /// <summary>
    /// Anzeigename des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "Durchführungsstandort (DFS)", 
        UseStichtag = true, 
        Titel = "Durchführungsstandort", 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "dfs.FirmaAnzeigename+' - '+dfs.Anzeigename",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 410)]
    public string AuftragStandort { get; set; }

    /// <summary>
    /// Straße mit Hausnummer des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Straße mit Haus-Nr.", 
        ToolTip = "Durchführungsstandort Straße mit Haus-Nr.",
        Titel = "DFS Straße mit Haus-Nr.", 
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        Combine = new[] { nameof(AuftragStrasseOH), nameof(AuftragHausnummer) },
        SQLField = "dfs.AnschriftStrasse As AuftragStrasseOH,dfs.AnschriftHausNr as AuftragHausnummer",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 420)]
    public string AuftragStrasse => (this.AuftragStrasseOH + " " + this.AuftragHausnummer).Trim();
    
    /// <summary>
    /// Straße des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Straße ohne Haus-Nr.", 
        ToolTip = "Durchführungsstandort Straße ohne Haus-Nr.",
        Titel = "DFS Straße ohne Haus-Nr.", 
        UseStichtag = true, 
        SQLField = "dfs.AnschriftStrasse",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 430)]
    public string AuftragStrasseOH { get; set; }

    /// <summary>
    /// Haus-Nummer des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Hausnummer", 
        ToolTip = "Durchführungsstandort Hausnummer",
        Titel = "DFS Hausnummer", 
        UseStichtag = true, 
        SQLField = "dfs.AnschriftHausNr",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 440)]
    public string AuftragHausnummer { get; set; }
    
    /// <summary>
    /// Zustellzusatz des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Zustellzusatz", 
        ToolTip = "Durchführungsstandort Zustellzusatz",
        Titel = "DFS Zustellzusatz", 
        UseStichtag = true, 
        SQLField = "dfs.AnschriftZustellzusatz",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 450)]
    public string AuftragZustellzusatz { get; set; }
    
    /// <summary>
    /// Postleitzahl des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Postleitzahl", 
        ToolTip = "Durchführungsstandort Postleitzahl",
        Titel = "DFS Postleitzahl", 
        UseStichtag = true, 
        SQLField = "dfs.AnschriftPlz",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 460)]
    public string AuftragPostleitzahl { get; set; }
    
    /// <summary>
    /// Ort des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Ort", 
        ToolTip = "Durchführungsstandort Ort",
        Titel = "DFS Ort", 
        UseStichtag = true, 
        SQLField = "dfs.AnschriftOrt",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 470)]
    public string AuftragOrt { get; set; }
    
    /// <summary>
    /// Bundesland des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Bundesland", 
        ToolTip = "Durchführungsstandort Bundesland",
        Titel = "DFS Bundesland", 
        UseStichtag = true, 
        SQLField = "dsbl.Name",
        Kategorie = "Stammdaten Auftrag",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
            "LEFT OUTER JOIN Common.Bundeslaender as dsbl on dsbl.ID = dfs.BundeslandID ",
        ],
        SortOrder = 480)]
    public string AuftragBundesland { get; set; }
    
    /// <summary>
    /// Telefonnummer 1 des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Telefon 1", 
        ToolTip = "Durchführungsstandort Telefon 1",
        Titel = "DFS Telefon 1", 
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "dfs.KommunikationTelefon1",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 490)]
    public string AuftragTelefon1 { get; set; }
    
    /// <summary>
    /// Telefonnummer 2 des Durchführungsstandorts des Maßnahmeauftrags.
    /// </summary>
    [CustomData(
        Name = "DFS: Telefon 2", 
        ToolTip = "Durchführungsstandort Telefon 2",
        Titel = "DFS Telefon 2", 
        UseStichtag = true, 
        Kategorie = "Stammdaten Auftrag",
        SQLField = "dfs.KommunikationTelefon2",
        JOIN = [
            "TV",
            "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 ",
            "LEFT OUTER JOIN (SELECT dfsb.*, dfsf.Anzeigename AS FirmaAnzeigename FROM QBASE.FirmenAdressen as dffa JOIN QBASE.AdressenBase as dfsb ON dffa.ID = dfsb.ID JOIN QBASE.FirmenBase as dfsf ON dffa.FirmaID = dfsf.ID WHERE dfsb.TechDatenGeloescht = 0 AND dfsf.TechDatenGeloescht = 0 ) as dfs ON dfs.ID = (SELECT TOP(1) StandortID FROM (SELECT auf.StandortID, NULL as Ab UNION SELECT dfo.StandortID, dfo.GültigkeitszeitraumVon as Ab FROM QBASE.AuftraegeDurchführungsorte as dfo WHERE dfo.TechDatenGeloescht = 0 AND dfo.AuftragID = auf.ID AND dfo.GültigkeitszeitraumVon < @StichtagNext ) as _ ORDER BY Ab DESC) AND dfs.TechdatenGeloescht = 0 ",
        ],
        SortOrder = 500)]
    public string AuftragTelefon2 { get; set; }
}
