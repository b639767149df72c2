/*
 * Abstract view model bases for attribute data pages. The non-generic base fixes the contract
 * derived pages implement: load and save by id and optional sub-id, report pending changes, and
 * expose the entity type and an action command, all with change tracking turned off. The generic
 * base adds a typed Items list and derives HasChangedItems from ChangedItems. It also routes the
 * "NavigateToConfiguration" action to MerkmaleConfigPage for its entity type.
 */
using Priletra.life.Navigation;
using Priletra.life.controls.Attributes;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Priletra.life.data.EntityClasses;
using Priletra.life.dvGrid.RowCommands;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life.data;

namespace Priletra.life.Managers.Attributes;
public abstract class AttributesDataViewModelBase<TAttributeEntityType> : AttributesDataViewModelBase
    where TAttributeEntityType : CommonEntityBase
{

    /// <summary>
    /// Each read of ActionCommand creates a new RelayCommand bound to ActionCommandExecuted.
    /// </summary>
    public override RelayCommand<string> ActionCommand => new RelayCommand<string>(this.ActionCommandExecuted);
    public void ActionCommandExecuted(string parameter)
    {
        // Any other parameter is ignored.
        if (parameter == "NavigateToConfiguration")
        {
            // The entity type is passed to the page as its navigation argument, and the page opens
            // in a new tab.
            NavigationProvider.NavigateToPage<MerkmaleConfigPage>("Merkmale konfigurieren", PageManager.NewTabOption.NewTab, typeof(TAttributeEntityType));
        }
    }
    internal abstract IEnumerable<TAttributeEntityType> ChangedItems { get; }
    /// <summary>
    /// A null ChangedItems and an empty one both report false.
    /// </summary>
    internal override bool HasChangedItems => ChangedItems?.Any() ?? false;

    public List<TAttributeEntityType> Items
    {
        get { return GetValue<List<TAttributeEntityType>>(); }
        set { SetValue(value); }
    }
}

public abstract class AttributesDataViewModelBase : ViewModelBase
{
    public abstract RelayCommand<string> ActionCommand { get; }
    public abstract Visibility HasNoItemsVisibility { get; }

    abstract internal bool HasChangedItems { get; }
    public abstract Type EntityType { get; }

    abstract internal Task LoadDataAsync(int Id, int? SubId = null);

    abstract internal bool SaveData(int Id, int? SubId = null);

    protected override bool ChangeTrackingEnabled => false;
}
