/*
 * Holds a print sub id picker's choices: a name-to-sub-id map set at initialization and the chosen
 * sub id, with change tracking off.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.life.Qualifizierung;
using Priletra.life.Managers.Data.Views;
using System.Collections.Generic;

namespace Priletra.life.Managers.Data
{
  public class PrintContextSelectorViewModel : ViewModelBase
  {
    public Dictionary<string, PrintSubIds> SelectableSubIds { get; init; }

    public PrintSubIds SelectedSubId { get; set; }

    protected override bool ChangeTrackingEnabled => false;
  }
}
