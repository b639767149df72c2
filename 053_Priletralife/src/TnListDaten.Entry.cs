/*
 * Defines report columns that describe a participant's current practical activity as of a
 * reference date. Each column is a property whose CustomData attribute carries the SQL joins and
 * the select expression that fill it. Every column starts from the same OUTER APPLY, which picks
 * at most one Praktika row for the tv record. Firm columns add a join on that row's BetriebID,
 * address columns also join the firm's main address, and contact-person columns join on
 * BetriebAnsprechpartnerID. Properties that list Combine have no setter; their getters build text
 * from the properties named there, which match the aliases in SQLField.
 */
using Raldero.Types;

namespace Priletra.life
{
    public partial class TnListDaten
    {
        #region CustomData

        #region Periodenrechnung

        #region Tätigkeit

        [CustomData(Name = "Akt. Tätigkeit Betrag", UseStichtag = true, Titel = "Betrag", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.Betrag", SortOrder = 3730)]
        public double? AktTätigkeitBetrag { get; set; }

        /// <summary>
        /// Among qualifying rows, TOP(1) keeps the lowest Status. Within one status the latest
        /// ZeitraumVon wins, and on a tie the earliest ZeitraumBis wins. SQL Server sorts NULL
        /// lowest, so a row with a start date beats one with a NULL start, and a NULL end wins the
        /// last tie. The unit is selected under the alias AktTätigkeitBetragEinheitInt, which is
        /// also the name in Combine.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Betrag - Einheit", UseStichtag = true, Titel = "Betrag(Einheit)", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.BetragEinheit as AktTätigkeitBetragEinheitInt", Combine = [nameof(AktTätigkeitBetragEinheitInt)], SortOrder = 3740)]
        public string? AktTätigkeitBetragEinheit
        {
            get
            {
                // null gives null, 0 gives pro Stunde, 2 gives pro Woche, anything above 2 gives
                // pro Monat, and 1 or any negative value gives pro Tag. Example: 3 passes >= 2,
                // fails == 2, and yields pro Monat; -1 fails >= 2 and == 0, so it yields pro Tag.
                return AktTätigkeitBetragEinheitInt is null ? null : (AktTätigkeitBetragEinheitInt >= 2 ? (AktTätigkeitBetragEinheitInt == 2 ? "pro Woche" : "pro Monat") : (AktTätigkeitBetragEinheitInt == 0 ? "pro Stunde" : "pro Tag"));
            }
        }
        /// <summary>
        /// Raw unit code read by the getter above. It has no CustomData attribute of its own; its
        /// name matches the SQL alias and the Combine entry of AktTätigkeitBetragEinheit.
        /// </summary>
        public int? AktTätigkeitBetragEinheitInt { get; set; }

        /// <summary>
        /// Copied from prt.BetragFaktor. The nullable type can hold the NULL that a missing value
        /// or an unmatched activity produces, which a plain double could not.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Betrag - Anzahl/Faktor", UseStichtag = true, Titel = "Betrag(Anzahl/Faktor)", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.BetragFaktor", SortOrder = 3750)]
        public double? AktTätigkeitBetragFaktor { get; set; }

        /// <summary>
        /// Each amount column repeats the apply text character for character. A change to the
        /// selection rule has to be made in every copy; otherwise Betrag, Einheit, Faktor and MaE
        /// could come from different rows.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Betrag - MaE", UseStichtag = true, Titel = "Betrag(MaE)", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.BetragMaE", SortOrder = 3760)]
        public double? AktTätigkeitBetragMaE { get; set; }

        /// <summary>
        /// A second LEFT OUTER JOIN turns prt.Berufsfeld into its Bezeichnung from
        /// ZALLELIO.Berufsfelder. An activity without a Berufsfeld, or with an ID that has no match
        /// there, still keeps its row and gets NULL text.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Berufsfeld", UseStichtag = true, Titel = "Berufsfeld", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN ZALLELIO.Berufsfelder as pbf ON pbf.ID = prt.Berufsfeld "], SQLField = "pbf.Bezeichnung", SortOrder = 3770)]
        public string AktTätigkeitBerufsfeld { get; set; }

        /// <summary>
        /// Arbeitszeit, Inhalte, Beurteilung and Bemerkungen are read as stored text from the
        /// selected Praktika row, with no conversion.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Arbeitszeit", UseStichtag = true, Titel = "Arbeitszeit", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.Arbeitszeit", SortOrder = 3780)]
        public string AktTätigkeitArbeitszeit { get; set; }

        [CustomData(Name = "Akt. Tätigkeit Inhalte", UseStichtag = true, Titel = "Inhalte", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.Inhalte", SortOrder = 3790)]
        public string AktTätigkeitInhalte { get; set; }

        [CustomData(Name = "Akt. Tätigkeit Beurteilung", UseStichtag = true, Titel = "Beurteilung", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.Beurteilung", SortOrder = 3800)]
        public string AktTätigkeitBeurteilung { get; set; }

        /// <summary>
        /// Like the other columns in this group, this one is NULL when no activity overlaps the
        /// reference range.
        /// </summary>
        [CustomData(Name = "Akt. Tätigkeit Bemerkungen", UseStichtag = true, Titel = "Bemerkungen", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt "], SQLField = "prt.Bemerkungen", SortOrder = 3810)]
        public string AktTätigkeitBemerkungen { get; set; }

        #endregion

        #region Betrieb

        /// <summary>
        /// Joins the activity's BetriebID to QBASE.FirmenBase. The deletion flag sits in the ON
        /// clause, so a deleted firm gives NULL firm columns and keeps the participant row; the
        /// same test in a WHERE clause would drop that row.
        /// </summary>
        [CustomData(Name = "Betrieb", UseStichtag = true, Titel = "Betrieb", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 "], SQLField = "pbb.Anzeigename", SortOrder = 3820)]
        public string AktTätigkeitBetrieb { get; set; }

        /// <summary>
        /// Name part taken from the same firm row as the Betrieb display name. It is read
        /// independently of Anzeigename.
        /// </summary>
        [CustomData(Name = "Betriebname 1", UseStichtag = true, Titel = "Betriebname 1", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 "], SQLField = "pbb.FirmennameName1", SortOrder = 3830)]
        public string AktTätigkeitBetrieb1 { get; set; }

        /// <summary>
        /// Second name part from the same firm row; it is NULL whenever no firm is joined.
        /// </summary>
        [CustomData(Name = "Betriebname 2", UseStichtag = true, Titel = "Betriebname 2", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 "], SQLField = "pbb.FirmennameName2", SortOrder = 3840)]
        public string AktTätigkeitBetrieb2 { get; set; }

        /// <summary>
        /// The third join takes the firm's address rows from FirmenAdressen and AdressenBase that
        /// are not deleted and have IstHauptanschrift = 1, matched on FirmaID. A firm without such
        /// an address leaves every pba column NULL. The getter concatenates street and number and
        /// trims the result: street A with number 5 gives A 5, number 5 alone gives 5, and both
        /// NULL give an empty string rather than null.
        /// </summary>
        [CustomData(Name = "Straße mit Haus-Nr.", UseStichtag = true, Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SQLField = "pba.AnschriftStrasse as AktTätigkeitBetriebStrasseOH,pba.AnschriftHausNr as AktTätigkeitBetriebHausnummer", Combine = [nameof(AktTätigkeitBetriebStrasseOH), nameof(AktTätigkeitBetriebHausnummer)], SortOrder = 3850)]
        public string AktTätigkeitBetriebStrasse { get { return (AktTätigkeitBetriebStrasseOH + " " + AktTätigkeitBetriebHausnummer).Trim(); } }

        /// <summary>
        /// Street alone from the main address. It also supplies the first half of the combined
        /// street column above.
        /// </summary>
        [CustomData(Name = "Straße ohne Haus-Nr.", UseStichtag = true, Kategorie = "Praktische Tätigkeiten", SQLField = "pba.AnschriftStrasse", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SortOrder = 3860)]
        public string AktTätigkeitBetriebStrasseOH { get; set; }

        /// <summary>
        /// House number alone from the same pba row. It is the second half of the combined street
        /// column.
        /// </summary>
        [CustomData(Name = "Hausnummer", UseStichtag = true, SQLField = "pba.AnschriftHausNr", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SortOrder = 3870)]
        public string AktTätigkeitBetriebHausnummer { get; set; }

        /// <summary>
        /// NULL when the main address has no Zustellzusatz, when the firm has no main address, or
        /// when no activity matched.
        /// </summary>
        [CustomData(Name = "Zustellzusatz", UseStichtag = true, Titel = "Zustellzusatz", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SQLField = "pba.AnschriftZustellzusatz", SortOrder = 3880)]
        public string? AktTätigkeitBetriebZZ { get; set; }

        /// <summary>
        /// Comes from the same pba row as the street, so the street and the postcode always
        /// describe the one joined main address.
        /// </summary>
        [CustomData(Name = "Postleitzahl", UseStichtag = true, Titel = "PLZ", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SQLField = "pba.AnschriftPlz", SortOrder = 3890)]
        public string AktTätigkeitBetriebPLZ { get; set; }

        /// <summary>
        /// Town from that same main address row.
        /// </summary>
        [CustomData(Name = "Ort", UseStichtag = true, Titel = "Ort", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.FirmenBase as pbb ON pbb.ID = prt.BetriebID AND pbb.TechDatenGeloescht = 0 ", "LEFT OUTER JOIN (SELECT pafa.FirmaID,paba.* FROM QBASE.FirmenAdressen as pafa JOIN QBASE.AdressenBase as paba ON paba.ID = pafa.ID WHERE paba.TechDatenGeloescht = 0 AND paba.IstHauptanschrift = 1) as pba ON pba.FirmaID = pbb.ID "], SQLField = "pba.AnschriftOrt", SortOrder = 3900)]
        public string AktTätigkeitBetriebOrt { get; set; }

        #endregion

        #region Ansprechpartner

        /// <summary>
        /// Joins QBASE.PersonenBase on the activity's BetriebAnsprechpartnerID, with the deletion
        /// flag again in the ON clause, so a deleted or missing person only nulls these columns.
        /// The getter trims each pair before joining them, so a missing part leaves no double
        /// space. Example: Anrede Frau, Titel null, Vorname null, Nachname N gives Frau and N from
        /// the two trimmed pairs, and the result is Frau N.
        /// </summary>
        [CustomData(Name = "AP Anrede Titel Vorname Nachname", UseStichtag = true, Titel = "Ansprechpartner (akt. Tätigkeit)", ToolTip = "Anrede Titel Vorname und Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 "], SQLField = "pap.NameAnrede AS AktTätigkeitAPAnrede,pap.NameTitel AS AktTätigkeitAPTitel,pap.NameVorname AS AktTätigkeitAPVorname,pap.NameNachname AS AktTätigkeitAPNachname", Combine = [nameof(AktTätigkeitAPAnrede), nameof(AktTätigkeitAPTitel), nameof(AktTätigkeitAPVorname), nameof(AktTätigkeitAPNachname)], SortOrder = 3910)]
        public string AktTätigkeitAPAnredeTitelVornameNachname { get { return ((AktTätigkeitAPAnrede + " " + AktTätigkeitAPTitel).Trim() + " " + (AktTätigkeitAPVorname + " " + AktTätigkeitAPNachname).Trim()).Trim(); } }

        /// <summary>
        /// The comma form is written only when both parts contain non-whitespace text: Nachname N
        /// with Vorname V gives N, V, and Vorname V alone gives V. When Vorname is blank, Nachname
        /// is returned unchanged, which means untrimmed and possibly null.
        /// </summary>
        [CustomData(Name = "AP Nachname, Vorname", UseStichtag = true, Titel = "Ansprechpartner (akt. Tätigkeit)", ToolTip = "Vorname und Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameNachname as AktTätigkeitAPNachname,pap.NameVorname as AktTätigkeitAPVorname", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 "], Combine = [nameof(AktTätigkeitAPNachname), nameof(AktTätigkeitAPVorname)], SortOrder = 3920)]
        public string AktTätigkeitAPNachnameVorname { get { return !string.IsNullOrWhiteSpace(AktTätigkeitAPVorname) ? !string.IsNullOrWhiteSpace(AktTätigkeitAPNachname) ? AktTätigkeitAPNachname + ", " + AktTätigkeitAPVorname : AktTätigkeitAPVorname : AktTätigkeitAPNachname; } }

        /// <summary>
        /// A missing part costs only the separating space: Vorname null with Nachname N gives N.
        /// When both are null the result is an empty string, not null.
        /// </summary>
        [CustomData(Name = "AP Vorname Nachname", UseStichtag = true, Titel = "Ansprechpartner (akt. Tätigkeit)", ToolTip = "Vorname und Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameNachname as AktTätigkeitAPNachname,pap.NameVorname as AktTätigkeitAPVorname", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 "], Combine = [nameof(AktTätigkeitAPNachname), nameof(AktTätigkeitAPVorname)], SortOrder = 3930)]
        public string AktTätigkeitAPVornameNachname { get { return (AktTätigkeitAPVorname + " " + AktTätigkeitAPNachname).Trim(); } }

        /// <summary>
        /// Same pattern with the salutation: Anrede Herr with Nachname N gives Herr N. Its SQLField
        /// selects only the two columns named in Combine.
        /// </summary>
        [CustomData(Name = "AP Anrede Nachname", UseStichtag = true, Titel = "Ansprechpartner (akt. Tätigkeit)", ToolTip = "Anrede und Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameAnrede as AktTätigkeitAPAnrede,pap.NameNachname as AktTätigkeitAPNachname", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 "], Combine = [nameof(AktTätigkeitAPAnrede), nameof(AktTätigkeitAPNachname)], SortOrder = 3940)]
        public string AktTätigkeitAPAnredeNachname { get { return (AktTätigkeitAPAnrede + " " + AktTätigkeitAPNachname).Trim(); } }

        /// <summary>
        /// The name pair is trimmed first, then the whole string. Example: Anrede Frau, Vorname
        /// null, Nachname N gives N from the inner trim, then Frau N. Unlike the full form at the
        /// top of this region, Titel is not used.
        /// </summary>
        [CustomData(Name = "AP Anrede Vorname Nachname", UseStichtag = true, Titel = "Ansprechpartner (akt. Tätigkeit)", ToolTip = "Anrede Vorname und Nachname des Ansprechpartners beim Betrieb der aktuellen Tätigkeit", SQLField = "pap.NameAnrede as AktTätigkeitAPAnrede,pap.NameNachname as AktTätigkeitAPNachname,pap.NameVorname as AktTätigkeitAPVorname", Kategorie = "Praktische Tätigkeiten", JOIN = ["TV", "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ", "LEFT OUTER JOIN QBASE.PersonenBase as pap ON pap.ID = prt.BetriebAnsprechpartnerID AND pap.TechDatenGeloescht = 0 "], Combine = [nameof(AktTätigkeitAPAnrede), nameof(AktTätigkeitAPNachname), nameof(AktTätigkeitAPVorname)], SortOrder = 3950)]
        public string AktTätigkeitAPAnredeVornameNachname { get { return (AktTätigkeitAPAnrede + " " + (AktTätigkeitAPVorname + " " + AktTätigkeitAPNachname).Trim()).Trim(); } }

        #endregion

        #endregion

        #endregion
    }
}
