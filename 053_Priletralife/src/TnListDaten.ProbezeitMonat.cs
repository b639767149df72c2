/*
 * Declares report columns for a participant list, as properties of the partial TnListDaten class.
 * Each column carries a CustomData attribute that supplies SQL select and join fragments, plus a
 * sort order, title and category. Exam columns read a single result row per exam group: the latest
 * non-deleted Pruefungsergebnisse entry dated before @StichtagNext, found by an OUTER APPLY on the
 * course record tv. Status and type columns are fetched as raw ints into companion properties,
 * which getters turn into text or flags. The reference-date group derives month, year and month
 * bounds from Datum alone.
 */
using Raldero.Types.Enums;
using Priletra.life.Enumerations;
using System;

namespace Priletra.life
{
    public partial class TnListDaten: Raldero.Types.ITnListDaten, IDisposable
    {
        #region public
        #region Prüfungen

        [Raldero.Types.CustomData(Name = "Abschlussprüfung Note", UseStichtag = true, Titel = "AP-Note", Kategorie = "Prüfungen",
            SortOrder = 6180,
            SQLField = "ape.Note",
            JOIN = new string[] {
            "TV",
            "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
            "AND lpe.TechDatenGeloescht = 0 "+
            "AND lp.Pruefungsart IN ("+"5" +","+
            "8" +","+
            "9" +", "+
            "10"+ ") "+//Abschlussprüfung
            "AND lp.[Datum] < @StichtagNext "+
            "ORDER BY lp.Datum DESC) AS ape "
            })]
        public double? APruefungsnote { get; set; }
        /// <summary>
        /// Same fragment and alias ape as the grade column above, so this text grade comes from the
        /// same selected result row. Any change to the filter must be copied into every ape column
        /// to keep them describing one row.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Abschlussprüfung Bewertung", UseStichtag = true, Titel = "AP-Bewertung", Kategorie = "Prüfungen",
            SortOrder = 6190,
            SQLField = "ape.NoteAlpha",
            JOIN = new string[] {
                "TV",
                "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"5" +","+
        "8" +","+
        "9" +", "+
        "10"+ ") "+//Abschlussprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS ape "
                })]
        public string APruefungsnotealpha { get; set; }
        /// <summary>
        /// Third column on alias ape. It yields null when the participant has no qualifying exam
        /// result before the reference date.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Abschlussprüfung Bemerkungen", UseStichtag = true, Titel = "AP-Bemerkungen", Kategorie = "Prüfungen",
            SortOrder = 6200,
            SQLField = "ape.Bemerkungen",
            JOIN = new string[] {
                "TV",
                "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"5" +","+
        "8" +","+
        "9" +", "+
        "10"+ ") "+//Abschlussprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS ape "
                })]
        public string APruefungsbemerkungen { get; set; }
        [Raldero.Types.CustomData(Name = "Probezeit Enddatum", UseStichtag = true, Titel = "PZ-Ende", Kategorie = "Prüfungen", StringFormat = "{0:d}",
            SortOrder = 6210,
            SQLField = "pbz.Datum",
            JOIN = new string[] { "TV",
                "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart = "+"12"+ " "+ //Probezeit
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS pbz "
            })]
        public DateTime? Probezeitdatum { get; set; }
        /// <summary>
        /// The SQL alias _ProbezeitStatus matches both the Combine entry and the int? property
        /// below. The column therefore arrives as a raw number in that property, and the string
        /// getter is computed from it.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Probezeit Status", UseStichtag = true, Titel = "PZ-Status", Kategorie = "Prüfungen",
            Combine = new string[] { "_ProbezeitStatus" },
            SortOrder = 6220,
            SQLField = "pbz.Status as _ProbezeitStatus",
            JOIN = new string[] {
                "TV",
                "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart = "+"12"+ " "+ //Probezeit
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS pbz "
                })]
        public string ProbezeitStatus
        {
            // Read-only and derived. Setting the status means setting _ProbezeitStatus.
            get
            {
                // No pbz row, or a NULL status, gives an empty string rather than null. Otherwise
                // the number is turned into the description text of the matching Prüfungsstatus
                // member.
                if (_ProbezeitStatus.HasValue)
                    return EnumFunctions.GetEnumDescription(_ProbezeitStatus.Value, typeof(Prüfungsstatus), true);
                else
                    return "";
            }
        }
        /// <summary>
        /// Raw status value filled from pbz.Status; ProbezeitStatus reads it for display.
        /// </summary>
        public int? _ProbezeitStatus { get; set; }
        /// <summary>
        /// Remarks from the same pbz row as the probation date and status, so all three agree on
        /// which entry they show.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Probezeit Bemerkungen", UseStichtag = true, Titel = "PZ-Bemerkungen", Kategorie = "Prüfungen", StringFormat = "{0:d}",
            SortOrder = 6230,
            SQLField = "pbz.Bemerkungen",
            JOIN = new string[] {
                "TV",
                "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart = "+"12"+ " "+ //Probezeit
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS pbz "
                })]
        public string Probezeitbemerkungen { get; set; }
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Datum", UseStichtag = true, Titel = "GP-Datum", Kategorie = "Prüfungen", StringFormat = "{0:d}",
            SortOrder = 6240,
            SQLField = "gsp.Datum",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public DateTime? GPruefungsdatum { get; set; }
        /// <summary>
        /// Selects the exam type of the chosen gsp row as GPruefungsart. This tells which of the
        /// two grouped types the latest attempt was.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Wiederholung", UseStichtag = true, Titel = "GP-WDH", Kategorie = "Prüfungen",
            Combine = new string[] { "GPruefungsart" },
            SortOrder = 6250,
            SQLField = "gsp.Pruefungsart as GPruefungsart",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public Boolean GWiederholung
        {
            // Derived flag, true only when the latest Gesellenprüfung row before the reference
            // date has type Prüfungsarten.GesellenprüfungWdh.
            get
            {
                // A missing gsp row leaves GPruefungsart null, which gives false, the same as a
                // first attempt.
                if (GPruefungsart.HasValue)
                    return GPruefungsart == (int)Prüfungsarten.GesellenprüfungWdh;
                else
                    return false;
            }
        }
        /// <summary>
        /// Raw exam-type number of the selected gsp row, read by GWiederholung.
        /// </summary>
        public int? GPruefungsart { get; set; }
        /// <summary>
        /// Same pattern as the probation status: it is aliased to G_PruefungsStatus so the int
        /// lands in the property of that name.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Status", UseStichtag = true, Titel = "GP-Status", Kategorie = "Prüfungen",
            Combine = new string[] { "G_PruefungsStatus" },
            SortOrder = 6260,
            SQLField = "gsp.Status as G_PruefungsStatus",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public string GPruefungsStatus
        {
            // Returns "" when no status is present, so the column never shows null.
            get
            {
                // The number is mapped through Prüfungsstatus, the same enum the probation status
                // uses.
                if (G_PruefungsStatus.HasValue)
                    return EnumFunctions.GetEnumDescription(G_PruefungsStatus.Value, typeof(Prüfungsstatus), true);
                else
                    return "";
            }
        }
        /// <summary>
        /// Raw status value of the gsp row, read by GPruefungsStatus.
        /// </summary>
        public int? G_PruefungsStatus { get; set; }
        /// <summary>
        /// Numeric grade of the same gsp row whose date, type and status are shown. It is null if
        /// there is no row.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Note", UseStichtag = true, Titel = "GP-Note", Kategorie = "Prüfungen",
            SortOrder = 6270,
            SQLField = "gsp.Note",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public double? GPruefungsnote { get; set; }
        /// <summary>
        /// Text grade from the gsp row.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Bewertung", UseStichtag = true, Titel = "GP-Bewertung", Kategorie = "Prüfungen",
            SortOrder = 6280,
            SQLField = "gsp.NoteAlpha",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public string GPruefungsnotealpha { get; set; }
        /// <summary>
        /// Remarks from the gsp row. Like every column on this alias, it depends on the identical
        /// fragment text repeated in each attribute.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Gesellenprüfung Bemerkungen", UseStichtag = true, Titel = "GP-Bemerkungen", Kategorie = "Prüfungen",
            SortOrder = 6290,
            SQLField = "gsp.Bemerkungen",
                    JOIN = new string[] {
                        "TV",
                        "OUTER APPLY (SELECT TOP(1) lp.* FROM ZALLELIO.Pruefungsergebnisse as lp JOIN ZALLELIO.EntryBase as lpe ON lp.ID = lpe.ID WHERE lp.TeilnahmeverlaufID = tv.ID "+
        "AND lpe.TechDatenGeloescht = 0 "+
        "AND lp.Pruefungsart IN ("+"13" +","+
        "14"+ ") "+ //Gesellenprüfung
        "AND lp.[Datum] < @StichtagNext "+
        "ORDER BY lp.Datum DESC) AS gsp "
                    })]
        public string GPruefungsbemerkungen { get; set; }

        #endregion
        #region Stichtag
        /// <summary>
        /// This column has no SQLField or JOIN. Every column from Monat through Monatsende lists it
        /// in Combine and computes its value from it alone.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Datum", Titel = "Datum", ToolTip = "das heutige Datum bzw. das Datum des Stichtags", Kategorie = "Referenzdatum", UseStichtag = true, Width = 50.0d, StringFormat = "{0:d}",
            SortOrder = 6300
          )]
        public DateTime Datum { get; set; }
        /// <summary>
        /// Calendar month 1 to 12 of Datum.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Monat", Titel = "Monat", ToolTip = "der aktuelle Monat bzw. der Monat in dem der Stichtag liegt", Kategorie = "Referenzdatum", UseStichtag = true, Width = 30.0d,
            SortOrder = 6310,
            Combine = new string[] { "Datum" }
           )]
        public int Monat { get { return Datum.Month; } }
        /// <summary>
        /// "MMMM" gives the full month name in the current thread culture, so the text depends on
        /// the culture the list is rendered in.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Monat (Text)", Titel = "Monat", ToolTip = "der aktuelle Monat bzw. der Monat in dem der Stichtag liegt in ausgeschriebener Form", Kategorie = "Referenzdatum", UseStichtag = true, Width = 80.0d,
            SortOrder = 6320,
            Combine = new string[] { "Datum" }
           )]
        public string MonatText { get { return Datum.ToString("MMMM"); } }
        /// <summary>
        /// Four-digit year of Datum, with no culture dependence.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Jahr", Titel = "Jahr", ToolTip = "das aktuelle Jahr bzw. das Jahr in dem der Stichtag liegt", Kategorie = "Referenzdatum", UseStichtag = true, Width = 50.0d,
            SortOrder = 6330,
            Combine = new string[] { "Datum" }
           )]
        public int Jahr { get { return Datum.Year; } }
        /// <summary>
        /// Steps back Day − 1 days; for example 17 March moves by −16 days to 1 March. Any
        /// time-of-day part of Datum is kept.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Monatsanfang", Titel = "Monatsanfang", ToolTip = "der erste Tag des jetzigen Monats bzw. des Monats in dem der Stichtag liegt", Kategorie = "Referenzdatum", UseStichtag = true, Width = 50.0d, StringFormat = "{0:d}",
            SortOrder = 6340,
            Combine = new string[] { "Datum" }
           )]
        public DateTime Monatanfang { get { return Datum.AddDays(1 - Datum.Day); } }
        /// <summary>
        /// Goes to the 1st, adds one month, then subtracts a day. For example, 17 March becomes 1
        /// March, then 1 April, then 31 March. For 10 February 2024 the steps are 1 February, 1
        /// March, then 29 February. Going via the 1st avoids month-length clamping that AddMonths
        /// would apply to days 29 to 31.
        /// </summary>
        [Raldero.Types.CustomData(Name = "Monatsende", Titel = "Monatsende", ToolTip = "der letzte Tag des jetzigen Monats bzw. des Monats in dem der Stichtag liegt", Kategorie = "Referenzdatum", UseStichtag = true, Width = 50.0d, StringFormat = "{0:d}",
            SortOrder = 6350,
            Combine = new string[] { "Datum" }
           )]
        public DateTime Monatsende { get { return Datum.AddDays(1 - Datum.Day).AddMonths(1).AddDays(-1); } }
        #endregion
        #endregion
    }
}
