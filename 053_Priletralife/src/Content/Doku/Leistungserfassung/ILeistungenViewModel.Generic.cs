/*
 * Extends the non-generic Leistungen view model contract with typed factories. They build an item
 * from a Teilnahmeverlauf or an existing Leistungen record, wrap an item in its edit view model,
 * and enumerate the typed items.
 */
#nullable enable

using Priletra.life.data.EntityClasses;
using System.Collections.Generic;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
  public interface ILeistungenViewModel<TViewModel, TEditViewModel> : ILeistungenViewModel
    where TViewModel : LeistungBaseViewModel
    where TEditViewModel : LeistungEditBaseViewModel
  {
    TEditViewModel CreateNewEditViewModel(TViewModel item, object param);

    TViewModel CreateNewLeistungViewModel(
      Teilnahmeverlauf Tn,
      Raldero.Types.Enums.Leistungsart Type,
      LeistungParameters Parameter,
      Leistungen? OriginalItem = null);

    TViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter);

    IEnumerable<TViewModel> GetItems();
  }
}
