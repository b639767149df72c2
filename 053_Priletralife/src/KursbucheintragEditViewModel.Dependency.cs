/*
 * Links the edit view model to a Leistung record, using change callbacks to keep the dependent
 * visibility and text properties current. Setting AutoCreateLeistung refreshes the link command's
 * visibility. Setting LinkedLeistung refreshes HasLinkedLeistung, the link text and the
 * auto-create option.
 */
using System.Windows;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;

namespace Priletra.life
{
    public partial class KursbucheintragEditViewModel
    {
        public bool AutoCreateLeistung
        {
            get => GetValue<bool>(nameof(AutoCreateLeistung));
            set => SetValue(value, OnAutoCreateLeistungChanged, nameof(AutoCreateLeistung));
        }
        void OnAutoCreateLeistungChanged()
        {
            RaisePropertyChanged("LinkLeistungCommandVisibility");
        }

        public LeistungBaseViewModel? LinkedLeistung
        {
            get { return GetValue<LeistungBaseViewModel?>("LinkedLeistung"); }
            set { SetValue(value, OnLinkedLeistungChanged); }
        }

        void OnLinkedLeistungChanged()
        {
            RaisePropertiesChanged("HasLinkedLeistung", "LinkLeistungDisplayText", "AutoCreateLeistungVisibility");
        }

        public Visibility AutoCreateLeistungVisibility => HasLinkedLeistung.ToVisibilityReverse();
        public Visibility LinkLeistungCommandVisibility => AutoCreateLeistung.ToVisibilityReverse();
        /// <summary>
        /// The text switches from the capture wording to the edit wording once a record is linked.
        /// </summary>
        public string LinkLeistungDisplayText => HasLinkedLeistung ? "Vorgabewerte für Leistungseinträge bearbeiten" : "Vorgabewerte für Leistungseinträge erfassen";
        

        public bool HasLinkedLeistung => LinkedLeistung is not null;

        /// <summary>
        /// An override passed to the constructor wins; without one, LBR counts as active only when
        /// the course's Leistungsart is RehaLeistung.
        /// </summary>
        bool IstLBRAktiv => this.IsLbrActiveOverride ?? (KursViewModel.Leistungsart == Raldero.Types.Enums.Leistungsart.RehaLeistung);
    }
}
