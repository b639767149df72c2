/*
 * Declares nullable properties on the partial TnListDaten class for one participation's
 * Maßnahmeabschnitt/-stufe and the address of that stage's site. Each property carries CustomData
 * metadata: a display name, category, sort position and the SQL field and join texts that supply
 * its value. Every attribute repeats the same OUTER APPLY, which ranks the non-deleted
 * QBASE.TeilnahmeverlaufsStufen rows of the row aliased tv against the @Stichtag parameter and
 * keeps exactly one. The MAS address columns add a left join from that stage's StandortID to
 * QBASE.AdressenBase. The Bundesland column adds one more join to Common.Bundeslaender. TVStrasse
 * alone is computed in C#, from TVStrasseOH and TVHausnummer.
 */
using Priletra.life.Components;
using Raldero.Types;
using Raldero.Types.Enums;
using System;

namespace Priletra.life
{
    public partial class TnListDaten :  ITnListDaten, IDisposable
    {
        [CustomData(
             Name = "Maßnahmeabschnitt/-stufe bis (geplant)",
             UseStichtag = true,
             SQLField = "tst.GeplanterZeitraumBis",
             Kategorie = "Maßnahmedaten",
             SortOrder = 80,
              StringFormat = "{0:d}",

            JOIN = [
                     "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst "]
        )]
        public DateTime? GeplanterZeitraumBis { get; set; }

        /// <summary>
        /// Reads the real end of the same picked stage, so it is null for a stage still open.
        /// Inside a group, ties go to the later real start, then the earlier real end, then the
        /// later planned start and the earlier planned end. SQL Server sorts null lowest, so a null
        /// real start comes last under DESC and a null real end comes first under ASC. Two valid
        /// stages both begun 01.03, one open and one ending 30.06, therefore yield the open one.
        /// </summary>
        [CustomData(
            Name = "Maßnahmeabschnitt/-stufe bis (real)",
            UseStichtag = true,
            SQLField = "tst.RealerZeitraumBis",
            Kategorie = "Maßnahmedaten",
            SortOrder = 90,
             StringFormat = "{0:d}",

            JOIN = [
                "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst "]
        )]
        public DateTime? RealerZeitraumBis { get; set; }

        /// <summary>
        /// Reads tst.Status of the picked stage into an int?, while ColumnValueType names
        /// Teilnahmestatus as the column's value type and Width sets 90. When the participation has
        /// no non-deleted stage, OUTER APPLY still keeps the outer row and fills every tst column
        /// with null. This and the other properties here then come back null, and the row is not
        /// dropped.
        /// </summary>
        [CustomData(
            Name = "Maßnahmeabschnitt/-stufe Status",
            UseStichtag = true,
            SQLField = "tst.Status",
            Kategorie = "Maßnahmedaten",
            SortOrder = 100,
             ColumnValueType = typeof(Teilnahmestatus),
            Width =90,
            JOIN = [
                "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst "]
        )]
        public int? TVStatus { get; set; }

        /// <summary>
        /// Reads the IstExtern flag of the picked stage into a bool?, shown under the short title
        /// "Ext."; null means no stage row was picked. The apply's WHERE correlates on tv.ID, so
        /// the query that receives this join text must already expose the alias tv, and the entry
        /// "TV" stands ahead of the apply in the array. TOP(1) together with rn = 1 returns a
        /// single row, because ROW_NUMBER gives every row a distinct number even when the sort keys
        /// tie.
        /// </summary>
        [CustomData(
            Name = "Maßnahmeabschnitt/-stufe Extern",

            UseStichtag = true,
            SQLField = "tst.IstExtern",
            Kategorie = "Maßnahmedaten",
            SortOrder = 110,
            Titel = "Ext.",
            JOIN = [
                    "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst "]
        )]
        public bool? TVExtern { get; set; }

        /// <summary>
        /// Reads Anzeigename of the address that the picked stage points to through StandortID. The
        /// test TechdatenGeloescht = 0 sits in the ON clause of the added left join. The row is
        /// therefore kept with a null value when the stage has no StandortID, when no address
        /// matches, or when the matching address is marked deleted. Every MAS column from here on
        /// lists the apply before this join, because the join's ON clause reads the tst alias the
        /// apply defines.
        /// </summary>
        [CustomData(
            Name = "Maßnahmeabschnitt/-stufe Standort (MAS)",
            UseStichtag = true,
            SQLField = "tvs.Anzeigename",
            Kategorie = "Maßnahmedaten",
            SortOrder = 120,
            JOIN = [
                    "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                    "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
        )]
        public string TVStandort { get; set; }

        /// <summary>
        /// One SQLField selects two columns, aliased As TVStrasseOH and as TVHausnummer, and
        /// Combine names the same two. These aliases equal the names of the two properties declared
        /// further down, which hold the pieces this column is built from. The property below has no
        /// setter, and its value is computed from those two properties.
        /// </summary>
        [CustomData(
            Name = "MAS: Straße mit Haus-Nr.", Titel = "MAS Straße mit Haus-Nr.",
            UseStichtag = true, Kategorie = "Maßnahmedaten", Combine = ["TVStrasseOH", "TVHausnummer"],
            SQLField = "tvs.AnschriftStrasse As TVStrasseOH,tvs.AnschriftHausNr as TVHausnummer", SortOrder = 130,
            JOIN = [
                "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                    "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "],
            ToolTip = "Maßnahmestandort Straße mit Haus-Nr."
        )]
        public string TVStrasse {get
            {
                // String concatenation treats null as empty, and Trim removes the leftover space.
                // "Beispielweg" with "12a" gives "Beispielweg 12a", a street with a null number
                // gives "Beispielweg", and both null give an empty string, never null.
                return (TVStrasseOH + " " + TVHausnummer).Trim();
            }
        }

        /// <summary>
        /// Holds tvs.AnschriftStrasse, the street without its house number, and is one of the two
        /// inputs that TVStrasse joins. Its name equals the alias that the combined street column's
        /// SQLField gives to the same field, so the two names have to stay identical.
        /// </summary>
        [CustomData(
            Name = "MAS: Straße ohne Haus-Nr.",
            ToolTip = "Maßnahmestandort Straße ohne Haus-Nr.",
            Titel = "MAS Straße ohne Haus-Nr.",
            UseStichtag = true,
            SQLField = "tvs.AnschriftStrasse",
            Kategorie = "Maßnahmedaten",
            SortOrder = 140,
            JOIN = [
                    "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                    "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
        )]
        public string TVStrasseOH { get; set; }

        /// <summary>
        /// Holds tvs.AnschriftHausNr as a string, so a number with a suffix such as "12a" fits.
        /// TVStrasse appends it after one space. Like TVStrasseOH, its name equals an alias in the
        /// combined street column's SQLField.
        /// </summary>
        [CustomData(
            Name = "MAS: Hausnummer",
            ToolTip = "Maßnahmestandort Hausnummer",
            Titel = "MAS Hausnummer",
            UseStichtag = true,
            SQLField = "tvs.AnschriftHausNr",
            Kategorie = "Maßnahmedaten",
            SortOrder = 150,
            JOIN = [
                "TV",
                    @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                    "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
        )]
        public string TVHausnummer { get; set; }

        [CustomData(
                    Name = "MAS: Zustellzusatz",
                    ToolTip = "Maßnahmestandort Zustellzusatz",
                    Titel = "MAS Zustellzusatz",
                    UseStichtag = true,
                    SQLField = "tvs.AnschriftZustellzusatz",
                    Kategorie = "Maßnahmedaten",
                    SortOrder = 160,
                    JOIN = [
                    "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVZustellzusatz { get; set; }

        [CustomData(
                    Name = "MAS: Postleitzahl",
                    ToolTip = "Maßnahmestandort Postleitzahl",
                    Titel = "MAS Postleitzahl",
                    UseStichtag = true,
                    SQLField = "tvs.AnschriftPlz",
                    Kategorie = "Maßnahmedaten",
                    SortOrder = 170,
                    JOIN = [
                    "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVPostleitzahl { get; set; }

        [CustomData(
                    Name = "MAS: Ort",
                    ToolTip = "Maßnahmestandort Ort",
                    Titel = "MAS Ort",
                    UseStichtag = true,
                    SQLField = "tvs.AnschriftOrt",
                    Kategorie = "Maßnahmedaten",
                    SortOrder = 180,
                    JOIN = [
                    "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVOrt { get; set; }

        /// <summary>
        /// Reads the Bundesland name through a third join, from tvs.BundeslandID to
        /// Common.Bundeslaender. This join has no TechdatenGeloescht test. It must follow the
        /// address join in the array, because its ON clause reads tvs. A null BundeslandID, a
        /// missing address or no picked stage gives null.
        /// </summary>
        [CustomData(
                    Name = "MAS: Bundesland",
                    ToolTip = "Maßnahmestandort Bundesland",
                    Titel = "MAS Bundesland",
                    UseStichtag = true,
                    SQLField = "tvbl.Name",
                    Kategorie = "Maßnahmedaten",
                    SortOrder = 190,
                    JOIN = [
                    "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 ",
                        "LEFT OUTER JOIN Common.Bundeslaender as tvbl on tvbl.ID = tvs.BundeslandID "]
                )]
        public string TVBundesland { get; set; }

        /// <summary>
        /// Reads KommunikationTelefon1 of the site address. SortOrder rises by 10, from 80 on the
        /// planned end date to 230 on the second mobile number, so the values follow the
        /// declaration order of this file and leave gaps between neighbours.
        /// </summary>
        [CustomData(
                    Name = "MAS: Telefon 1",
                    ToolTip = "Maßnahmestandort Telefon 1",
                    Titel = "MAS Telefon 1",
                    UseStichtag = true,
                    Kategorie = "Maßnahmedaten",
                    SQLField = "tvs.KommunikationTelefon1",
                    SortOrder = 200,
                    JOIN = [
                    "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVTelefon1 { get; set; }

        [CustomData(
                    Name = "MAS: Telefon 2",
                    ToolTip = "Maßnahmestandort Telefon 2",
                    Titel = "MAS Telefon 2",
                    UseStichtag = true,
                    Kategorie = "Maßnahmedaten",
                    SQLField = "tvs.KommunikationTelefon2",
                    SortOrder = 210,
                    JOIN = [
                   "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
"LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVTelefon2 { get; set; }

        /// <summary>
        /// Reads KommunikationMobil1 of the site address. Its join text is again the full apply
        /// plus the address join. The copies in all properties here pick the same stage only while
        /// their ranking text stays identical; otherwise columns of one row could describe
        /// different stages.
        /// </summary>
        [CustomData(
                    Name = "MAS: Mobiltelefon 1",
                    ToolTip = "Maßnahmestandort Mobiltelefon 1",
                    Titel = "MAS Mobiltelefon 1",
                    UseStichtag = true,
                    Kategorie = "Maßnahmedaten",
                    SQLField = "tvs.KommunikationMobil1",
                    SortOrder = 220,
                    JOIN = [
                   "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                        "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVMobiltelefon1 { get; set; }

        /// <summary>
        /// Reads KommunikationMobil2, the last site field. Like every MAS column, it is null when
        /// no stage was picked, when the stage has no StandortID, or when the matching address is
        /// marked deleted.
        /// </summary>
        [CustomData(
                    Name = "MAS: Mobiltelefon 2",
                    ToolTip = "Maßnahmestandort Mobiltelefon 2",
                    Titel = "MAS Mobiltelefon 2",
                    UseStichtag = true,
                    Kategorie = "Maßnahmedaten",
                    SQLField = "tvs.KommunikationMobil2",
                    SortOrder = 230,
                    JOIN = [
                  "TV",
                        @"OUTER APPLY (
    SELECT TOP(1) *
    FROM (
        SELECT *,
            ROW_NUMBER() OVER (
                ORDER BY
                    -- 1. Zeitraum-Kategorisierung
                    CASE
                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN
                            CASE
                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig
                                ELSE 1 -- abgelaufen
                            END
                        ELSE 2 -- zukünftig
                    END,
                    -- 2. zuletzt begonnene bevorzugen
                    tvst.RealerZeitraumVon DESC,
                    tvst.RealerZeitraumBis ASC,
                    tvst.GeplanterZeitraumVon DESC,
                    tvst.GeplanterZeitraumBis ASC
            ) AS rn
        FROM QBASE.TeilnahmeverlaufsStufen AS tvst
        WHERE tvst.TeilnahmeverlaufID = tv.ID
          AND tvst.TechdatenGeloescht = 0
    ) ranked
    WHERE rn = 1
) AS tst ",
                "LEFT OUTER JOIN QBASE.AdressenBase as tvs ON tvs.ID = tst.StandortID AND tvs.TechdatenGeloescht = 0 "]
                )]
        public string TVMobiltelefon2 { get; set; }
    }
}
