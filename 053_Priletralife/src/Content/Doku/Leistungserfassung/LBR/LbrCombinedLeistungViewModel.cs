/*
 * Groups several LbrLeistungPersonViewModel entries into one entry and keeps the sum of their
 * counts in LbrAnzahl. Add and Remove ignore duplicate or absent entries, adjust that sum by
 * LbrAnzahlInt.Value and raise notifications for Bezeichnung and FullLbrCode. Those two are
 * recomputed from the list on each read, and FullLbrCode takes code, duration and art from the
 * first entry. Change tracking is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;

using Priletra.life.data;
using Priletra.life.data;
using Priletra.life.Types.Enums;
using Priletra.life.Infrastructure;
using Priletra.life.Content.ViewModels;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrCombinedLeistungViewModel : ViewModelBase, ILbrListSendViewModel
    {
        /// <summary>
        /// LbrAnzahl only matches the entries if the list is changed through Add and Remove.
        /// </summary>
        public List<LbrLeistungPersonViewModel> EinzelLeistungen { get; private set; } = new();

        public string Bezeichnung
        {
            get
            {
                if (!this.EinzelLeistungen.Any()) { return null; }

                // When all names match after trim and case-folding, the first entry's own spelling
                // is shown.
                if (this.EinzelLeistungen.Count == 1 ||
                    this.EinzelLeistungen.Select(x => x.Bezeichnung.Trim().ToLower()).Distinct().Count() == 1)
                {
                    return this.EinzelLeistungen.First().Bezeichnung;
                }

                // Otherwise the names are searched for a common string, with the length argument
                // capped at 8 and at the shortest name; for example, names of length 5 and 12 give
                // 5.
                var commonstring = this.EinzelLeistungen.Select(x => x.Bezeichnung).FindCommonString(Math.Min(8, this.EinzelLeistungen.Min(r => r.Bezeichnung.Length)));
                // A blank common string falls back to a summary that only gives the count.
                return string.IsNullOrWhiteSpace(commonstring) ? $"Zusammenfassung {this.EinzelLeistungen.Count} Einträge." : $"{this.EinzelLeistungen.Count} Einträge: {commonstring}";
            }

            // Assigned values are discarded, so the name is always derived from the entries.
            set => _ = value;
        }

        /// <summary>
        /// Count is never negative, so these three arms cover every case.
        /// </summary>
        public string Leistungstitel => this.EinzelLeistungen.Count switch
        {
            0 => "keine Leistung!",
            1 => this.EinzelLeistungen.First().Bezeichnung,
            > 1 => $"{this.EinzelLeistungen.First().Bezeichnung} ({this.EinzelLeistungen.Count} Einträge zusammengefasst)",
        };

        #region LBR-Stammdaten

        public int LbrAnzahl { get; set; }

        public string FullLbrCode
        {
            get
            {
                if (!this.EinzelLeistungen.Any()) { return null; }

                var leistung = EinzelLeistungen.First();

                // Returns null when the first entry lacks a code, a duration or an art, or when
                // the counts of all entries that have one add up to zero.
                if (string.IsNullOrWhiteSpace(leistung.LbrCode) || leistung.LbrDauer == null || EinzelLeistungen.Where(x => x.LbrAnzahl.HasValue).Sum(x => (double)x.LbrAnzahl) == 0 || leistung.LbrArt == null)
                {
                    return null;
                }

                // The summed count is padded to three digits, so 7 becomes "007"; a count of 1000
                // or more gives four digits.
                return LbrLeistungPersonEditViewModel.GenerateFullLbrCode(leistung.LbrCode, leistung.LbrDauer.Value, leistung.LbrArt.Value, this.LbrAnzahl.ToString("000"));
            }
        }

        #endregion LBR-Stammdaten

        public void Add(LbrLeistungPersonViewModel leistungPerson)
        {
            if (this.EinzelLeistungen.Contains(leistungPerson)){ return; }

            this.EinzelLeistungen.Add(leistungPerson);
            // LbrAnzahlInt must have a value here, because .Value throws on null; Remove subtracts
            // the same amount.
            this.LbrAnzahl += leistungPerson.LbrAnzahlInt.Value;

            Changed(nameof(Bezeichnung));
            Changed(nameof(FullLbrCode));
        }

        public void Remove(LbrLeistungPersonViewModel leistungPerson) 
        {
            if (!this.EinzelLeistungen.Contains(leistungPerson)) { return; }

            this.EinzelLeistungen.Remove(leistungPerson);
            this.LbrAnzahl -= leistungPerson.LbrAnzahlInt.Value;

            Changed(nameof(Bezeichnung));
            Changed(nameof(FullLbrCode));
        }

        protected override bool ChangeTrackingEnabled => false;

    }
}
