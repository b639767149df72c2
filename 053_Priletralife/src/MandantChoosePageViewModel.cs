/*
 * Loads the Mandanten rows not marked deleted, sorted by Anzeigename, into the selectable Items
 * list; load and save requests are always accepted and saving does nothing.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life
{
  public class MandantChoosePageViewModel : ListDataItemsViewModel<MandantViewModel>
  {

    public override void LoadData(LoadEventMessage data)
    {
      LoadDataAsync(data);
    }

    /// <summary>
    /// Because this is async void, LoadData returns before the query completes, rows are added to
    /// Items afterwards, and the data context is disposed once the loop ends.
    /// </summary>
    private async void LoadDataAsync(LoadEventMessage data)
    {
      await using var Db = ConnectionManager.NewDataContext("MandantChoosePageViewModel::LoadDataAsync", null);
      foreach(var Item in await Db.Mandanten.Where(m=>m.TechDaten.Geloescht==false).OrderBy(m=>m.Anzeigename).ToArrayAsync())
        Items.Add(new(Item));
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
      return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
      return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
      return true;
    }
  }
}
