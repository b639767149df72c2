/*
 * Gives the edit view model the course owning its entry.
 */
using Raldero.Components.UI;

namespace Priletra.life
{
    public partial class KursbucheintragEditViewModel : ViewModelBase
    {
        KursViewModel KursViewModel => Entry.Parent;

    }
}
