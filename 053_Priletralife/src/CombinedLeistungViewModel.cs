/*
 * Combines several LeistungViewModel entries into one row whose texts and code are computed from
 * the entries on each read. Add and Remove keep a running LbrAnzahl total in step with the list.
 * They also raise change notifications for Bezeichnung and FullLBRCode, so a bound view re-reads
 * both after each membership change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using IdType = System.Int64;

namespace Priletra.life
{
    public class CombinedLeistungViewModel : Raldero.Components.UI.ViewModelBase
    {
        public List<LeistungViewModel> EinzelLeistungen { get; private set; } = new List<LeistungViewModel>();

        public string Bezeichnung {
            get
            {
                if (!EinzelLeistungen.Any())
                    return null;
                // Entries are compared trimmed and lowercased, but the first entry's text is
                // returned as is, so "Gips " and "gips" yield "Gips ".
                if (EinzelLeistungen.Count == 1 || EinzelLeistungen.Select(x => x.Bezeichnung.Trim().ToLower()).Distinct().Count() == 1)
                    return EinzelLeistungen.First().Bezeichnung;

                // The length passed to FindCommonString is capped at 8 or the shortest
                // Bezeichnung: lengths 5 and 12 give 5.
                string commonString = EinzelLeistungen.Select(x => x.Bezeichnung).FindCommonString(Math.Min(8,EinzelLeistungen.Min(x => x.Bezeichnung.Length)));

                if (string.IsNullOrWhiteSpace(commonString))
                    return $"Zusammenfassung {EinzelLeistungen.Count} Einträge.";
                else
                    return $"{EinzelLeistungen.Count} Einträge: {commonString}";
            }
            // Assigned values are ignored because the getter always recomputes the text.
            set { }
        }
        public string Leistungstitel
        {
            get
            {
                // With no entries the else branch runs and yields " (0 Einträge zusammengefasst)"
                // with an empty title.
                if (EinzelLeistungen.Count == 1)
                    return EinzelLeistungen.FirstOrDefault()?.Leistungstitel;
                else
                    return $"{EinzelLeistungen.FirstOrDefault()?.Leistungstitel} ({EinzelLeistungen.Count} Einträge zusammengefasst)";
            }
        }
        /// <summary>
        /// Running total of the entries' LbrAnzahlInt values, updated only by Add and Remove and
        /// not recomputed from the list.
        /// </summary>
        public int LbrAnzahl { get; set; } = 0;

        public string FullLBRCode
        {
            get
            {
                if (!EinzelLeistungen.Any())
                    return null;
                LeistungViewModel first = EinzelLeistungen.First();
                // The zero check sums the entries' nullable LbrAnzahl, while the returned code
                // uses the running LbrAnzahl; code, Dauer and Art come from the first entry only.
                if (string.IsNullOrWhiteSpace(first.LbrCode) || !first.LbrDauer.HasValue || (EinzelLeistungen.Where(x => x.LbrAnzahl.HasValue).Sum(x => x.LbrAnzahl.Value) == 0 || !first.LbrArt.HasValue))
                    return null;
                else
                    return first.LbrCode + first.LbrDauer.Value.ToString() + LbrAnzahl.ToString("000") + first.LbrArt.Value.ToString();
            }
        }


        public void Add(LeistungViewModel Leistung)
        {
            // A duplicate is ignored so its count is not added to the total twice.
            if (!EinzelLeistungen.Contains(Leistung))
            {
                EinzelLeistungen.Add(Leistung);
                LbrAnzahl += Leistung.LbrAnzahlInt.Value;
                Changed(nameof(Bezeichnung));
                Changed(nameof(FullLBRCode));
            }
        }
        public void Remove(LeistungViewModel Leistung)
        {
            if (EinzelLeistungen.Contains(Leistung))
            {
                EinzelLeistungen.Remove(Leistung);
                LbrAnzahl -= Leistung.LbrAnzahlInt.Value;
                Changed(nameof(Bezeichnung));
                Changed(nameof(FullLBRCode));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

}  //namespace Priletra.life
