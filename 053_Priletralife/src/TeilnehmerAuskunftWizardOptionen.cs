/*
 * Holds options for the participant-inquiry wizard as a view model that adds no members and has
 * change tracking switched off.
 */
using System.Net.Mail;
using static Priletra.life.MitarbeiterPage;
using static Priletra.life.TeilnehmerPage;

namespace Priletra.life
{
    public class TeilnehmerAuskunftWizardOptionen : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled { get { return false; } }

    }
}
