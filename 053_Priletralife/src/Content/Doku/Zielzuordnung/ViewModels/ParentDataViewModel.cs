/*
 * Turns three kinds of source records (planning entries, fine goals, and agreements with their
 * content) into one uniform row of data: id, mode, entry type, label, details, period and
 * participation-history id. Each Create overload fixes the mode and entry type for its source, so
 * later code can tell the kinds apart by Modus alone. DisplayText joins label and details through
 * EntryLinksController. Change tracking is switched off, so these objects act as read-only data
 * behind the selectable assignment rows.
 */
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
    using Feinziele = Priletra.life.data.EntityClasses.Feinziele;
    public class ParentDataViewModel : ViewModelBase
    {
        public long Id
        {
            get => GetValue<long>();
            set => SetValue(value);
        }

        public int TeilnahmeverlaufId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public DokuModus Modus
        {
            get => GetValue<DokuModus>();
            set => SetValue(value);
        }

        public EntryType EntryType
        {
            get => GetValue<EntryType>();
            set => SetValue(value);
        }
        public string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Details
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ZeitraumType Zeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Computed again on every read from the current Bezeichnung and Details; nothing is
        /// stored.
        /// </summary>
        public string DisplayText => EntryLinksController.GetDisplayText(Bezeichnung, Details);

        /// <summary>
        /// The label falls back to Thema when Name is null.
        /// </summary>
        internal static ParentDataViewModel Create(MassnahmeplanungTn item)
            => new()
            {
                Id = item.ID,
                Modus = DokuModus.Planung,
                EntryType = EntryType.MP,
                Bezeichnung = item.Name ?? item.Thema,
                Details = item.Inhalt,
                Zeitraum = item.Zeitraum,
                TeilnahmeverlaufId = item.TeilnahmeverlaufID
            };

        /// <summary>
        /// Fine goals also get EntryType.MP, so only Modus (Feinziel) tells them apart from
        /// planning entries. When Name is null, Bezeichnung and Details both hold Ziel.
        /// </summary>
        internal static ParentDataViewModel Create(Feinziele item)
            => new()
            {
                Id = item.ID,
                Modus = DokuModus.Feinziel,
                EntryType = EntryType.MP,
                Bezeichnung = item.Name ?? item.Ziel,
                Details = item.Ziel,
                Zeitraum = item.Zeitraum,
                TeilnahmeverlaufId = item.TeilnahmeverlaufID
            };

        /// <summary>
        /// The label comes from ZvSettings built from the agreement's id and LuvSettings. When
        /// zielInhalt is null, Details stays null instead of throwing.
        /// </summary>
        internal static ParentDataViewModel Create(Zielvereinbarungen item, ZielvereinbarungenInhalte zielInhalt)
        {
            var settings = new life.Ziele.ZvSettings(item.ID, item.LuvSettings);


            return new()
            {
                Id = item.ID,
                Modus = DokuModus.Plan,
                EntryType = EntryType.LUV,
                Bezeichnung = settings.Settings.Bezeichnung,
                Details = zielInhalt?.Wert,
                Zeitraum = item.Zeitraum,
                TeilnahmeverlaufId = item.TeilnahmeverlaufID
            };
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
