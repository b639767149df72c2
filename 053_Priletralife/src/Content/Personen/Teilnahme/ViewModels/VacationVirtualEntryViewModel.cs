/*
 * Represents vacation recorded only in attendance data as an IVacationEntry, with the same Soll,
 * Ist and grouping logic as VacationEntryViewModel. The constructor sets a fixed reason text and a
 * direction of -1, which is not Erhalten, so Tage2 always shows as Ist.
 */
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    public class VacationVirtualEntryViewModel : Raldero.Components.UI.ViewModelBase, IVacationEntry
    {
        public VacationVirtualEntryViewModel(ZeitraumType zeitraum, double tage)
        {
            Zeitraum = zeitraum;
            Tage2 = tage;
            Grund = "In Anwesenheiten erfasster Urlaub";
            // Because -1 is not Erhalten, Soll stays null and Ist returns Tage2.
            Richtung = (Urlaubsanspruch)(-1);
        }

        public ZeitraumType Zeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }
        public int Tage { get => GetValue<int>(); set => SetValue(value); }
        public double? Tage2 { get => GetValue<double?>(); set => SetValue(value); }
        public string Grund { get => GetValue<string>(); set => SetValue(value); }
        public Urlaubsanspruch Richtung { get => GetValue<Urlaubsanspruch>(); set => SetValue(value); }

        public double? Soll => Richtung == Urlaubsanspruch.Erhalten ? Tage2 : null;
        public double? Ist => Richtung != Urlaubsanspruch.Erhalten ? Tage2 : null;
        public string ZeitraumGroupText => Zeitraum.Von is null ? "Fehlerhafte Buchungen" : $"Jahr {Zeitraum.Von:yyyy}";

        /// <summary>
        /// The getter always returns null and the setter discards its value, so this entry carries
        /// no technical data.
        /// </summary>
        public TechDatenType TechDaten { get => null; set { } }
        protected override bool ChangeTrackingEnabled => true;
    }
}
