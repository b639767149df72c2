/*
 * Pairs a Beendigungsgrund view model with its matching BeendigungsgrundModel for display only,
 * with change tracking off, and passes the reason's ID through from the wrapped view model.
 */
using Raldero.Components.UI;
using Priletra.emaw.Core;

namespace Priletra.life.Options
{
    public class BeendigungsgrundDisplayViewModel : ViewModelBase
    {
        #region Ctor
        public BeendigungsgrundDisplayViewModel(BeendigungsgrundViewModel Grund, BeendigungsgrundModel EmawGrund)
        {
            this.Grund    = Grund;
            this.EmawGrund = EmawGrund;
        }
        #endregion


        #region Properties
        public int ID
        {
            // Not cached, so a null Grund throws here on each read.
            get { return Grund.ID; }
        }
        public BeendigungsgrundViewModel Grund { get; private set; }

        public BeendigungsgrundModel EmawGrund { get; private set; }
        #endregion

        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
