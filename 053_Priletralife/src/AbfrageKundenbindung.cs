/*
 * Computes an average customer retention in years for the selected period. Load normalises the
 * period, takes the qualifying contracts from the nested LoadVerträge query and folds them into
 * one span per customer. It publishes those spans as Einzelposten and turns their mean from days
 * into years for Wert. LoadVerträge is driven by its attributes, and LoadWert only supplies the
 * parameter values @p0 and @p1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data;
using Priletra.life.Reporting;

namespace Priletra.life;

public class AbfrageKundenbindung : QmAbfrageBase
{
    public override string Beschreibung { get; set; } = "Die Durchschnittliche Vertragslaufzeit aller Verträge (Außer der Kundennr 11111 KundeID=2) die schon beendet wurden oder vor dem Anfangsdatum geschlossen wurden und noch weiterlaufen. (Hier wird das EndDatum des Zeitraums als Enddatum der Verträge angenommen)";
    public override string Gruppe { get; set; } = "Durchschnittliche Kundenbindung";
    public override string Name { get; set; } = "Vertragslaufzeit bis Enddatum des Zeitraums";
    public override int OrderIndex { get; set; } = 60;
    public override string Format { get; set; } = "{0:N2} Jahre";

    #region Override

    public override void Load(data.ValueTypeClasses.ZeitraumType Zeitraum)
    {
        // A missing bound falls back to the other one, and an open period falls back to today, so
        // both dates always have a value.
        var Von = Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date;
        var Bis = Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date;
        Von = Von.Date;
        Bis = Bis.Date;
        // Bis becomes the day after the last day of the period, and it later stands in for
        // contracts that have no end date.
        Bis = Bis.AddDays(1);

        var Verträge = LoadVerträge.LoadWert(Von, Bis)
            .GroupBy(v => new { v.KundeID, v.Kunde })
            .Select(Group =>
            {
                var VertragsNr = Group.Max(x => x.VertragsNr);

                // Wert is in days, from the customer's earliest contract start to its latest end,
                // with an open end counted as Bis. For example, a start 400 days before Bis with
                // no end gives 400. The start is never null because the query drops rows without
                // VertragszeitraumVon.
                return new
                {
                    VertragsNr = VertragsNr,
                    Beschreibung = $"{Group.Key.Kunde?.Trim()} (#{Group.Key.KundeID})",
                    Wert = (Group.Max(x => x.Vertragsende ?? Bis) - Group.Min(x => x.Vertragsbegin!.Value)).TotalDays
                };
            })
            .ToArray();

        Einzelposten = Verträge
            .Select(x => new BaseSubEntry
            {
                ID = x.VertragsNr,
                Beschreibung = x.Beschreibung,
                Wert = x.Wert,
                Einheit = "Jahre"
            })
            .OrderByDescending(x => x.Wert)
            .ToArray();

        var Jahr = 0;
        // Sum is a double, so an empty result gives 0/0 = NaN, the loop below does not run and
        // Wert ends as NaN.
        var ØWert = Verträge.Sum(x => x.Wert) / Verträge.Length;
        // StartJahr is fixed before the loop and never changes, so every year subtracted has the
        // same length.
        var StartJahr = DateTime.Now.Date.Month > 2 ? DateTime.Now.Date.Year : DateTime.Now.Date.Year - 1;

        // With a leap StartJahr, 800 days lose 366 twice, leaving 68, so Wert is 2 + 68/365 ≈
        // 2.19.
        while (ØWert >= 365)
        {
            if (DateTime.IsLeapYear(StartJahr))
            {
                if (ØWert < 366)
                {
                    break;
                }

                ØWert -= 366;
            }
            else
            {
                ØWert -= 365;
            }

            Jahr++;
        }

        // Example: 800 days with StartJahr not a leap year gives 2 years and 70 days, i.e. 2.19.
        Wert = Jahr + ØWert / 365;
    }

    #endregion

    [FROM(VALDELOR.Verträge)]
    [JOIN(VALDELOR.Verträge, QBASE.FirmenBase, "Verträge.KundeID = FirmenBase.ID")]
    [WHERE(VALDELOR.Verträge, "KundeID <> 2",
                " AND ",
                VALDELOR.Verträge, "TechDatenGeloescht", " = 0 ",
                " AND ", " NOT ",
                VALDELOR.Verträge, "VertragszeitraumVon", " IS NULL ",
                " AND ", "(", " NOT ",
                VALDELOR.Verträge, "VertragszeitraumBis", " IS NULL ",
                " OR ",
                VALDELOR.Verträge, "VertragszeitraumVon <", " @p0 ", ")")]
    class LoadVerträge : LoadClassBase
    {
        [COLUMN(VALDELOR.Verträge, "VertragsNr")]
        public int VertragsNr { get; set; }
        [COLUMN(VALDELOR.Verträge, "KundeID")]
        public int? KundeID { get; set; }
        [COLUMN(QBASE.FirmenBase, "Anzeigename")]
        public string Kunde { get; set; }
        [COLUMN(VALDELOR.Verträge, "VertragszeitraumVon")]
        public DateTime? Vertragsbegin { get; set; }
        [COLUMN(VALDELOR.Verträge, "VertragszeitraumBis")]
        public DateTime? Vertragsende { get; set; }


        /// <summary>
        /// ToArray reads the rows while the data context is still open, because the using
        /// declaration disposes it when the method returns.
        /// </summary>
        public static IEnumerable<LoadVerträge> LoadWert(DateTime Von, DateTime Bis)
        {

            using var ZottelQlData = ConnectionManager.NewDataContext();

            return Load<LoadVerträge>(ZottelQlData, new object[] { Von, Bis })
                .ToArray();
        }
    }
}
