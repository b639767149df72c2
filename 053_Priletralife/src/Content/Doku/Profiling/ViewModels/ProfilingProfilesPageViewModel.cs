/*
 * Drives the profile management page. Every menu item receives this page view model as its
 * navigation parameter, the settings and content items stay disabled until SelectedProfile is set,
 * and there are no bottom-bar items. Loading does no work of its own, and saving and reloading are
 * handed to the current data view model.
 */
using System.Collections.ObjectModel;
using Priletra.life.Content.Doku.Profiling.Presenter;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class ProfilingProfilesPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu
{
    internal const string ViewPermissionId = "D63FBCF1-DA74-40ED-88FD-B1F93918ED92";

    /// <summary>
    /// Set by the child views; the can-execute checks of the settings and content items read it.
    /// </summary>
    internal ProfileViewModel? SelectedProfile;
    public ObservableCollection<BaseCompetencyViewModel> Basecompetencies { get; set; } = [];
    public SsaPrintSettings PrintSettings { get; set; } = new();
    internal readonly List<ProfileViewModel> SelectedProfiles = [];

    public ProfilingProfilesPageViewModel()
    {
        HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        HamburgerMenuBottomBarItems = new System.Collections.ObjectModel.ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
    }

    public EntryCategories[] Categories { get; set; }

    public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var main = this;

        // The commands have empty execute actions, so they only enable the settings and content
        // items once a profile is selected; the overview item has no command and is always
        // available.
        var menuItems = new List<IHamburgerMenuItem>
        {
            new NavigationItem("Übersicht")
            {
                Glyph = "star",
                ToolTipText =
                    $"Hier verwalten Sie die Profile.",
                NavigationTarget = typeof(ProfilesOverviewView),
                NavigationTargetParameter = main
            },

            new SeparatorItem(),

            new NavigationItem("Profileinstellungen")
            {
                Glyph = "settings-options",
                ToolTipText =
                    $"Einstellungen zum gewählten SSA-Profil",
                Description =
                    $"Hier können Sie Einstellungen, wie z.B. die Bewertungsskala, ändern.",
                NavigationTarget = typeof(ProfileSettingsView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => SelectedProfile != null)
            },

            new NavigationItem("Profilinhalte")
            {
                Glyph = "control-option-button-filled",
                ToolTipText =
                    $"Profilinhalte",
                Description =
                    $"Hier können Sie die Indikatoren und Formulare bearbeiten.",
                NavigationTarget = typeof(ProfileContentView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => SelectedProfile != null )
            }
        };

        return menuItems;
    }

    /// <summary>
    /// Returns an empty array, so the page shows no bottom-bar items.
    /// </summary>
    public sealed override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        return Array.Empty<IHamburgerMenuBottomBarItem>();
    }

    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.UserControl;

    public override string ObjectPrefix => "ProfilingProfileBearbeitenPage";

    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetProfilingProfilesPermissions();
    }

    /// <summary>
    /// The method has no await, so the callback runs synchronously before LoadData returns, and an
    /// exception from it is not caught here.
    /// </summary>
    public async void LoadData(Action? Callback)
    {
        Callback?.Invoke();
    }

    /// <summary>
    /// Completes at once without loading anything.
    /// </summary>
    public async Task LoadDataAsync()
    {

    }

    /// <summary>
    /// Returns false only when the current data view model requests a save and SaveData fails. With
    /// no data view model current, it returns true.
    /// </summary>
    public bool Save()
    {
        var reason = SaveReasons.ExplicitSave;

        var message = new SaveEventMessage(this, reason);
        var dataModel = CurrentViewModel as NavigationAwareDataViewModelBase;
        return dataModel != null && (!dataModel.SaveDataRequested(message) || dataModel.SaveData(message)) ||
               !(CurrentViewModel is NavigationAwareDataViewModelBase);
    }

    public ActionItemBase[] ActionMenuItems =>
        GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems;

    public ActionItemBase[]? ContextMenuItems => null;
    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

    /// <summary>
    /// Parameters is not set on this message, so the reloaded view receives no reference to this
    /// page view model through it.
    /// </summary>
    public void ReloadCurrentView()
    {
        var message = new LoadEventMessage(this, LoadReasons.Reload);
        if (CurrentViewModel is NavigationAwareDataViewModelBase dataModel && dataModel.LoadDataRequested(message))
            dataModel.LoadData(message);
    }

}
