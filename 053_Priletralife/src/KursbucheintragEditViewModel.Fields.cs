/*
 * Holds the edit view model's own database context and the optional LBR override. It also holds a
 * Leistungen page view model in single-entry mode, whose data is loaded only once, as the flag
 * records.
 */
using Priletra.life.data;
using Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Leistungserfassung;

namespace Priletra.life
{
    public partial class KursbucheintragEditViewModel : ViewModelBase
    {
        #region Fields
        private QlDataContext db;

        private bool? IsLbrActiveOverride;

        private bool IsLeistungenVmLoaded;
        private readonly LeistungenPageViewModel LeistungenVm = new (Content.Doku.LeistungenPageMode.SingleUnterrichtEntry);
        #endregion

    }
}
