/*
 * Wraps one Teilnahmeverlauf row for the registration list in the person info pane. An instance
 * made with the parameterless constructor has no entry and stands for the wizard start item. Every
 * property reads through DbEntry and falls back to 0, null or Vorgemerkt when it is null.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Diagnostics.CodeAnalysis;

namespace Priletra.life
{

    [SuppressMessage("ReSharper", "CheckNamespace")]
    public class CurrentInfoPaneRegistrationViewModel : ViewModelBase
    {
        internal Teilnahmeverlauf DbEntry;

        public CurrentInfoPaneRegistrationViewModel()
        {
        }
        public CurrentInfoPaneRegistrationViewModel(Teilnahmeverlauf Teilnahmeverlauf)
        {
            DbEntry = Teilnahmeverlauf;
        }

        public bool IsMaßnahmeAssistentStartItem => DbEntry == null;

        /// <summary>
        /// not null for start item!
        /// </summary>
        public int ID => DbEntry?.ID ?? 0;

        /// <summary>
        /// Compares by ID, not by reference, with the registration that TeilnehmerOperations
        /// reports as active, so the start item is never checked.
        /// </summary>
        public bool IsChecked => MainModule.TeilnehmerOperations.HasActiveRegistration && DbEntry != null && DbEntry.ID == MainModule.TeilnehmerOperations.GetActiveRegistration().ID;

        public Auftraege Auftrag => DbEntry?.Auftrag;

        public Teilnahmestatus Status => (DbEntry == null ? Teilnahmestatus.Vorgemerkt : (Teilnahmestatus)DbEntry.Status);

        public ZeitraumType Zeitraum => DbEntry?.Zeitraum;
        public int? DokuID => DbEntry?.DokuID;

        protected override bool ChangeTrackingEnabled => false;
    }
}
