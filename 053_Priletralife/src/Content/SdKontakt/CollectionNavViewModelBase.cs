/*
 * Copies edited item view models into Entity Framework entities. Changed new items become fresh
 * entities that are added to the DbSet. Changed existing items are fetched in one batch and
 * overwritten. An item whose entity is not found is dropped from the view-model collection.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;

namespace Priletra.life.Content.SdKontakt;

public abstract class CollectionNavViewModelBase
    : NavigationAwareDataViewModelBase
{
    public async Task SaveCollectionAsync<ItemVm, DbEntity>(ICollection<ItemVm> vmCollection, DbSet<DbEntity> dbCollection, Func<ItemVm, bool> isNewItemFunc, Func<ItemVm[], Task<DbEntity[]>> getDbItems, Func<DbEntity[], ItemVm, DbEntity> getVmItem, Action<DbEntity> setDefaults = null)
        where ItemVm : SingleDbDataItemViewModel<DbEntity>
        where DbEntity : CommonEntityBase, new()
    {
        var changedNewItems = vmCollection.Where(x => x.HasChanges && isNewItemFunc(x)).ToArray();
        foreach (var vm in changedNewItems)
        {
            var db = new DbEntity();
            // Defaults are applied before WriteValues, so values from the view model win over
            // them.
            setDefaults?.Invoke(db);
            vm.WriteValues(db);
            dbCollection.Add(db);
        }

        var changedExistingItems = vmCollection.Where(x => x.HasChanges && !isNewItemFunc(x)).ToArray();
        // One call fetches the entities for every changed existing item at once.
        var dbItems = await getDbItems(changedExistingItems);
        foreach (var vm in changedExistingItems)
        {
            var db = getVmItem(dbItems, vm);
            if (db is null)
            {
                // Removing here works mid-loop because the loop runs over the array copy, not over
                // vmCollection.
                vmCollection.Remove(vm);
                continue;
            }

            vm.WriteValues(db);
        }
    }
}
