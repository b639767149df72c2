/*
 * Edits one conversation note of a contact on top of the shared documentation entry model, whose
 * own fields are read and written first. The time span is wrapped in a ZeitraumTypeViewModel whose
 * change callback, OnZeitraumChanged, keeps both ends on the same day and derives the duration in
 * minutes and a time-of-day label. WriteValues delegates to the virtual CopyValues and only then
 * resets change tracking.
 */
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    public class GesprächViewModel : Doku.EntryBaseDataItemViewModel<KontakteGesprächsnotizen>
    {
        public GesprächViewModel(KontakteGesprächsnotizen item, EntryCategories[] categories, string[] themen) : base(item, categories, false, false)
        {
            Themen = themen;
        }

        public override bool SupportsTechDaten => true;

        public override DokuDataType DataType => DokuDataType.EntryBase;

        #region Properties

        public int FirmaId { get => GetValue<int>(); set => SetValue(value); }

        public string Inhalt { get => GetValue<string>(); set => SetValue(value); }

        public string Thema { get => GetValue<string>(); set => SetValue(value); }

        public int? AnsprechpartnerId { get => GetValue<int?>(); set => SetValue(value); }

        public string AnsprechpartnerName { get => GetValue<string>(); set => SetValue(value); }

        public int? Dauer { get => GetValue<int?>(); set => SetValue(value); }

        public string[] Themen { get => GetValue<string[]>(); set => SetValue(value); }

        public ZeitraumTypeViewModel Zeitraum { get => GetValue<ZeitraumTypeViewModel>(); set => SetValue(value); }

        public string ZeitraumDisplayText { get => GetValue<string>(); set => SetValue(value); }
        #endregion Properties

        #region Methods

        public override void ReadValues(KontakteGesprächsnotizen item)
        {
            base.ReadValues(item);

            FirmaId = item.FirmaID;
            Inhalt = item.Inhalt;
            Thema = item.Thema;
            // The callback covers later edits; the explicit call below computes Dauer and
            // ZeitraumDisplayText for the values just loaded.
            Zeitraum = new ZeitraumTypeViewModel(item.Zeitraum, OnZeitraumChanged);
            OnZeitraumChanged();

            // Without a Person, the contact-person fields keep their current values.
            if (item.Person != null)
            {
                SetAnsprechpartner(item.Person);
            }

            ResetChangeTracker();
        }

        public override void WriteValues(KontakteGesprächsnotizen item)
        {
            CopyValues(item);
            ResetChangeTracker();
        }

        /// <summary>
        /// CopyValues does not reset change tracking, so it can fill an entity without marking this
        /// model as saved; Zeitraum is written every time, with no change check.
        /// </summary>
        public virtual void CopyValues(KontakteGesprächsnotizen item)
        {
            base.WriteValues(item);

            if (!Equals(item.Inhalt, Inhalt))
            {
                item.Inhalt = Inhalt;
            }

            if (!Equals(item.Thema, Thema))
            {
                item.Thema = Thema;
            }

            Zeitraum.WriteValues(item.Zeitraum);

            if (!Equals(item.PersonID, AnsprechpartnerId))
            {
                item.PersonID = AnsprechpartnerId;
            }
        }

        public void SetAnsprechpartner(PersonenBase ap)
        {
            AnsprechpartnerId = ap?.ID;
            AnsprechpartnerName = ap?.Name.ToString();
        }

        private void OnZeitraumChanged()
        {
            if (Zeitraum == null)
            {
                return;
            }

            // A Bis on a different day than Von is moved to Von's day and keeps its hour, minute
            // and second. Von 09:00 with Bis 10:30 on the next day becomes 09:00 to 10:30 on one
            // day. After that the dates match, so a further call skips this step.
            if (Zeitraum.Bis != null && Zeitraum.Von != null && Zeitraum.Von.Value.Date != Zeitraum.Bis.Value.Date)
            {
                Zeitraum.Bis = new DateTime(Zeitraum.Von.Value.Year, Zeitraum.Von.Value.Month, Zeitraum.Von.Value.Day, Zeitraum.Bis.Value.Hour, Zeitraum.Bis.Value.Minute, Zeitraum.Bis.Value.Second);
            }

            // Math.Round uses banker's rounding, so 90.5 minutes gives 90; a Bis before Von gives
            // a negative duration, and a missing end gives null.
            Dauer = Zeitraum.Von != null && Zeitraum.Bis != null ? (int?)Math.Round((Zeitraum.Bis.Value - Zeitraum.Von.Value).TotalMinutes) : null;
            ZeitraumDisplayText = Zeitraum.Von != null && Zeitraum.Bis == null ? $"{Zeitraum.Von:HH:mm}"
                                : Zeitraum.Von != null && Zeitraum.Bis != null ? $"{Zeitraum.Von:HH:mm} - {Zeitraum.Bis:HH:mm}"
                                : null;
        }

        #endregion Methods
    }
}
