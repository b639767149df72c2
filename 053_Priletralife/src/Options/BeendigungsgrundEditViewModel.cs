/*
 * Bundles what an edit view for a Beendigungsgrund needs: the reason's view model, the
 * BeendigungsgrundModel entries and the Mandanten list, all fixed in the constructor, plus the
 * current user's global-admin flag, with change tracking off.
 */
using System.Collections.Generic;
using Raldero.Components.UI;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;


namespace Priletra.life.Options
{
    public class BeendigungsgrundEditViewModel : ViewModelBase
    {
        #region Ctor
        public BeendigungsgrundEditViewModel(BeendigungsgrundViewModel Grund, List<BeendigungsgrundModel> EmawGründe, List<Mandanten> Mandanten)
        {
            this.Grund = Grund;
            this.EmawGründe = EmawGründe;
            this.Mandanten = Mandanten;
        }
        #endregion

        #region Properties
        public BeendigungsgrundViewModel Grund { get; private set; }
        public List<BeendigungsgrundModel> EmawGründe { get; private set; }
        public List<Mandanten> Mandanten { get; private set; }
        /// <summary>
        /// Read from the rights manager on each access, so it reflects whichever user is current
        /// then, not at construction.
        /// </summary>
        public bool IsGlobalAdmin { get { return MainModule.GetRightsManager().User.IsGlobalAdmin; } }
        #endregion

        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
