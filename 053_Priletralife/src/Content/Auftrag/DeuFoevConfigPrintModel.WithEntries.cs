/*
 * Builds a flat, print-ready snapshot of a course configuration together with its teaching times
 * and teaching materials. The constructor first turns the nullable integer codes for course type
 * and course variant into nullable enum values, each paired with display text. It then copies
 * every teaching-time view model and every teaching-material view model into a small print model
 * of its own. The three Apply steps do not depend on each other's results. Every value is read
 * once, at construction, so later edits to the source view models do not reach an existing print
 * model.
 */
using DeuFövKursausprägungen = Raldero.bamf.inge.DeuFövKursausprägungen;
using DeuFövKursarten = Raldero.bamf.inge.DeuFövKursarten;
using DeuFövKursformen = Raldero.bamf.inge.DeuFövKursformen;
using System;
using System.Collections.Generic;

using Raldero.bamf.inge;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag
{
    public class DeuFövConfigPrintModel
    {
        public DeuFövConfigPrintModel(
            int? Kursart,
            int? Kursausprägung,
            int Wochenstunden,
            IEnumerable<AuftragUnterrichtszeitViewModel<DeuFövKursformen>> Unterrichtszeiten,
            IEnumerable<LehrmittelEntryViewModelBase> Lehrmittel
        )
        {
            ApplyBasicData(Kursart, Kursausprägung, Wochenstunden);
            ApplyUnterrichtszeiten(Unterrichtszeiten);
            ApplyLehrmittel(Lehrmittel);
        }

        private void ApplyBasicData(int? Kursart, int? Kursausprägung, int Wochenstunden)
        {
            // A null code stays null. Any other integer is cast to the enum with no range check,
            // so a number with no named member is still kept.
            this.Kursart = (Kursart == null) ? null : (DeuFövKursarten?)Kursart;
            KursartAnzeige = this.Kursart == null ? "keine Angabe" : EnumHelper<DeuFövKursarten>.GetDisplayName(this.Kursart.Value);
            this.Kursausprägung = (Kursausprägung == null) ? null : (DeuFövKursausprägungen?)Kursausprägung;
            KursausprägungAnzeige = this.Kursausprägung == null ? "keine Angabe" : EnumHelper<DeuFövKursausprägungen>.GetDisplayName(this.Kursausprägung.Value);
            this.Wochenstunden = Wochenstunden;
        }

        private void ApplyUnterrichtszeiten(IEnumerable<AuftragUnterrichtszeitViewModel<DeuFövKursformen>> Unterrichtszeiten)
        {
            // The source sequence is enumerated once, into a concrete List, so the print model
            // keeps a fixed result and not a lazy query. A null sequence makes foreach throw a
            // NullReferenceException.
            var Helper = new List<UnterrichtszeitEntryPrintModel>();
            foreach (var item in Unterrichtszeiten)
            {
                Helper.Add(new UnterrichtszeitEntryPrintModel(item));
            }
            this.Unterrichtszeiten = Helper;
        }

        /// <summary>
        /// Uses the same once-only copy into a List as the teaching times, here one
        /// LehrmittelEntryPrintModel per entry.
        /// </summary>
        private void ApplyLehrmittel(IEnumerable<LehrmittelEntryViewModelBase> Lehrmittel)
        {
            var Helper = new List<LehrmittelEntryPrintModel>();
            foreach (var item in Lehrmittel)
            {
                Helper.Add(new LehrmittelEntryPrintModel(item));
            }
            this.Lehrmittel = Helper;
        }

        public DeuFövKursarten? Kursart { get; set; }
        public string KursartAnzeige { get; set; }
        public DeuFövKursausprägungen? Kursausprägung { get; set; }
        public string KursausprägungAnzeige { get; set; }
        public int Wochenstunden { get; set; }
        public IEnumerable<UnterrichtszeitEntryPrintModel> Unterrichtszeiten { get; set; }
        public IEnumerable<LehrmittelEntryPrintModel> Lehrmittel { get; set; }
    }

    public class LehrmittelEntryPrintModel
    {
        /// <summary>
        /// Copies title, manufacturer, quantity and unit price, and leaves out the view model's
        /// derived total, notes and technical data.
        /// </summary>
        public LehrmittelEntryPrintModel(LehrmittelEntryViewModelBase Lehrmittel)
        {
            Titel = Lehrmittel.Title;
            Hersteller = Lehrmittel.Manufacturer;
            Anzahl = Lehrmittel.Quantity;
            PreisProStück = Lehrmittel.Price;
        }

        public string Titel { get; set; }
        public string Hersteller { get; set; }
        public decimal? Anzahl { get; set; }
        public decimal? PreisProStück { get; set; }
    }

    public class UnterrichtszeitEntryPrintModel
    {
        public UnterrichtszeitEntryPrintModel(AuftragUnterrichtszeitViewModel<DeuFövKursformen> Unterrichtszeit)
        {
            Wochentag = Unterrichtszeit.Wochentag;
            // The weekday's display name is looked up from the WochentagEnum value when the object
            // is built, and is stored next to the raw value.
            WochentagAnzeige = EnumHelper<WochentagEnum>.GetDisplayName(Unterrichtszeit.Wochentag);
            UnterrichtVon = Unterrichtszeit.UnterrichtszeitVon;
            UnterrichtBis = Unterrichtszeit.UnterrichtszeitBis;
            PauseVon = Unterrichtszeit.PausenzeitVon;
            PauseBis = Unterrichtszeit.PausenzeitBis;
            Stundenzahl = Unterrichtszeit.Stundenzahl;
            // When Kursform is null, GetValueOrDefault yields the enum's default value, that is,
            // the one whose underlying number is 0.
            Unterrichtsform = Unterrichtszeit.Kursform.GetValueOrDefault();
            // The display text is the ShortName of the Display2Attribute on the course form, which
            // is used here instead of the full display name.
            UnterrichtsformAnzeige = EnumHelper.GetAttribute<Display2Attribute>(Unterrichtszeit.Kursform).ShortName;
        }

        public WochentagEnum Wochentag { get; set; }
        public string WochentagAnzeige { get; set; }
        public DateTime? UnterrichtVon { get; set; }
        public DateTime? UnterrichtBis { get; set; }
        public DateTime? PauseVon { get; set; }
        public DateTime? PauseBis { get; set; }
        public int? Stundenzahl { get; set; }
        public DeuFövKursformen Unterrichtsform { get; set; }
        public string UnterrichtsformAnzeige { get; set; }
    }
}
