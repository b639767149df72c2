/*
 * View model for the users page. It stores the page mode, creates a UsersViewModel as Data, and
 * passes the action menu items of Data through to the menu.
 */
#nullable disable
using System;
using Raldero.Components.ActionMenu;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Sicherheit.Benutzer.Models;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

class UsersPageViewModel : ViewModelBase, ISupportsActionMenu
{
    private UsersPageMode pageMode;

    public UsersPageViewModel(UsersPageMode pageMode)
    {
        this.pageMode = pageMode;
        this.Data = new UsersViewModel();
    }

    public UsersViewModel Data
    {
        get => this.GetValue<UsersViewModel>();
        set => this.SetValue(value);
    }

    /// <summary>
    /// The constructor does not load anything. Calling LoadData starts a first load on Data, with
    /// this object as sender and the stored page mode.
    /// </summary>
    public void LoadData()
    {
        this.Data.LoadData(new LoadEventMessage(this, LoadReasons.FirstLoad, this.pageMode));
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Data is read on every access, so replacing Data changes the items returned here.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => this.Data.ActionMenuItems;

    /// <summary>
    /// No context menu entries are offered; a new empty array is returned on each read.
    /// </summary>
    public ActionItemBase[] ContextMenuItems => [];

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
}
