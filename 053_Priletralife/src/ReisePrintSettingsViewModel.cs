/*
 * Holds the chosen print mode for the trip printout, starting at AlleReisen. The setter raises a
 * change notification so that bound controls pick up each new value.
 */
using Raldero.Components.UI;
using Raldero.Types;

namespace Priletra.life
{
    public class ReisePrintSettingsViewModel : ViewModelBase
    {
        #region Properties

        private ReisePrintModes _PrintMode = ReisePrintModes.AlleReisen;

        public ReisePrintModes PrintMode
        {
            get { return _PrintMode; }
            set { _PrintMode = value; Changed("PrintMode"); }
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        #endregion 
    }
}
