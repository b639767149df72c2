/*
 * Holds one step of an event's sequence: a VgStrukturArt entry and its Zeitraum, with a reference
 * to the owning VeranstaltungViewModel. The second constructor fills the step from a text row
 * already split into fields.
 */
using Priletra.life.data;
using Raldero.Components.UI;
using System;
using Priletra.life.Infrastructure.MVVM;
using Priletra.emaw.Core;
using Priletra.life.Types.BaseClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Enumerations;

namespace Priletra.life
{
    /// <summary>
    /// Zusammenfassung für VeranstaltungsablaufViewModel.
    /// </summary>
    public class VeranstaltungsablaufViewModel : ViewModelBase
    {
        #region Members

        Priletra.openQcat.Enumerations.VgStrukturArt _Eintrag;
        /// <summary>
        /// Created together with the object, so Zeitraum is not null after construction and the
        /// parsing constructor can set Von and Bis on it directly.
        /// </summary>
        Priletra.life.data.ValueTypeClasses.ZeitraumType _Zeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType();
        #endregion
        #region C'Tors

        public VeranstaltungsablaufViewModel(VeranstaltungViewModel Parent) : base()
        {
            this.Parent = Parent;
        }

        public VeranstaltungsablaufViewModel(VeranstaltungViewModel Parent, String[] RowSplited) : this(Parent)
        {
            // Expects at least three fields: the entry as an integer at index 0, then Von and Bis.
            // Example: ["2", "", ""] gives entry value 2 and no dates. Int32.Parse and
            // DateTime.Parse throw on malformed text, and DateTime.Parse uses the current culture.
            this.Eintrag = (Priletra.openQcat.Enumerations.VgStrukturArt)Int32.Parse(RowSplited[0]);

            string _Von = RowSplited[1];
            if (!String.IsNullOrEmpty(_Von))
            {
                this.Zeitraum.Von = DateTime.Parse(_Von);
            }

            string _Bis = RowSplited[2];
            if (!String.IsNullOrEmpty(_Bis))
            {
                this.Zeitraum.Bis = DateTime.Parse(_Bis);
            }
        }
        #endregion
        #region Public and extended Properties

        public VeranstaltungViewModel Parent { get; set; }

        public Priletra.openQcat.Enumerations.VgStrukturArt Eintrag
        {
            get { return _Eintrag; }
            set { _Eintrag = value; this.Changed("Eintrag"); }
        }

        public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum
        {
            get { return _Zeitraum; }
            set { _Zeitraum = value; this.Changed("Zeitraum"); }
        }
        #endregion

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
