/*
 * Drives a template picker. An ExplorerNavigator, set up for the internal template-profile
 * library, supplies folders and files, and a validator restricts which library entries are
 * accepted. A single string-keyed ActionCommand sends toolbar and mouse actions to navigator
 * operations. CanExecute and Execute match on the same argument strings, so a new action needs a
 * case in both. Loading does nothing here, and saving is always declined.
 */
using System;
using System.Linq;
using System.Windows;
using Priletra.life.Content.Library.Templates.DragDrop;
using Priletra.life.Identity;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Library.Templates;

public class OpenTemplateViewModel : ListDataItemsViewModel<TemplateViewModel>
{
    public OpenTemplateViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        // The configuration callback sets the context prefix, category and library type the
        // navigator works with. "Vorlagen" and this view model are passed in as well.
        Navigator = new ExplorerNavigator<TemplateViewModel>(x =>
        {
            x.ContextPrefix = "TemplateManager";
            x.Category = "[intern] TemplateProfiles_(Vorlagen-Manager)";
            x.Type = InterneBibliotheksarten.VorlagenProfile;
        }, "Vorlagen", this);
        Navigator.AddValidator(IsAllowedTemplate);
    }

    private bool IsAllowedTemplate(DirectoryEntry arg)
    {
        // Client admins and support users get an empty exclusion mask, so the exclusion test below
        // never matches for them and locked or obsolete templates stay selectable. All other users
        // exclude Gesperrt and Obsolet.
        TemplateUsageType NotAllowedTemplateUsage = (Priletra.life.Identity.IdentityManager.User.IsClientAdmin || Priletra.life.Identity.IdentityManager.User.IsSeltaniaSupport) ? default(TemplateUsageType) : TemplateUsageType.Gesperrt | TemplateUsageType.Obsolet;
        switch (arg)
        {
            // Directories are rejected, and so is any entry that is not an
            // OnlineDirectoryEntryFile, through the default branch.
            case DirectoryEntryDirectory:
                return false;
            case OnlineDirectoryEntryFile onlineFile:
                // A zero AllowTemplateUsage accepts every file; otherwise at least one tag must
                // map to a usage type within the allowed flags, and no tag may map to an excluded
                // flag (each usage tag holds one flag, so a lock is a tag of its own).
                // Null tags and tags with no mapping are skipped.
                var usages = onlineFile.Tags.Where((string t) => t != null).Select(TemplateViewModel.TagToUsageType).OfType<TemplateUsageType>().ToArray();
                // Example for a normal user: with AllowTemplateUsage = A, a file whose tags map to
                // A and Gesperrt passes the first test but fails the second, so it is rejected.
                // For an admin the same file is accepted.
                return AllowTemplateUsage == default(TemplateUsageType) || (usages.Any((TemplateUsageType t) => AllowTemplateUsage.HasFlag(t)) && !usages.Any((TemplateUsageType t) => (t & NotAllowedTemplateUsage) != default(TemplateUsageType)));
            default:
                return false;
        }
    }

    public ExplorerNavigator<TemplateViewModel> Navigator { get; set; }

    public TemplateUsageType AllowTemplateUsage
    {
        get { return GetValue<TemplateUsageType>(); }
        set { SetValue(value); }
    }

    public string NewCategoryName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public bool IsFolderTreeVisible
    {
        get
        {
            // Read from and written to App.Settings on every access, instead of being kept in this
            // view model's value store.
            return App.Settings.TemplateManagerShowFolderTree;
        }
        set
        {
            App.Settings.TemplateManagerShowFolderTree = value;
            Changed();
        }
    }

    public string SearchText
    {
        get { return GetValue<string>(); }
        set { UpdateSearch(value); }
    }

    private void UpdateSearch(string value)
    {
        // The navigator search runs before the new text is stored.
        Navigator.HandleSearch(value);
        SetValue(value);
    }

    public RelayCommand<string> ActionCommand { get; private set; }

    private bool ActionCommandCanExecute(string Arguments)
    {
        switch (Arguments)
        {
            case "ADDCATEGORY":
            case "MOVECATEGORY":
                // Category actions need a selected item that is not a TemplateGroupViewModel.
                if (SelectedItem != null)
                {
                    return !(SelectedItem is TemplateGroupViewModel);
                }
                return false;
            case "ADDROOTCATEGORY":
            case "DOUBLECLICK":
            case "LAYERUP":
            case "REBUILD":
            case "SHOWHIDEFOLDERTREE":
                return true;
            case "REMOVEFILE":
                // Enabled only when the file pane's selection is a folder entry, because the
                // matching execute branch casts it to FolderFolderEntry.
                return Navigator.SelectedFile is FolderFolderEntry;
            case "RENAMECATEGORY":
            case "REMOVECATEGORY":
            case "ADDSUBCATEGORY":
                // These actions work on the current folder and need it to carry a tree node.
                return Navigator.SelectedFolder.Node != null;
            case "RENAMETEMPLATE":
            case "DELETETEMPLATE":
                return Navigator.SelectedFile != null;
            default:
                return false;
        }
    }

    private void ActionCommandExecuted(string Arguments)
    {
        switch (Arguments)
        {
            case "REMOVECATEGORY":
                Navigator.StartRemoveFolder(Navigator.SelectedFolder);
                break;
            case "RENAMECATEGORY":
                Navigator.StartRename(Navigator.SelectedFolder);
                break;
            case "ADDSUBCATEGORY":
                Navigator.StartAddFolder();
                break;
            case "RENAMETEMPLATE":
                Navigator.StartRename(Navigator.SelectedFile);
                break;
            case "DELETETEMPLATE":
                Navigator.StartDeleteFile();
                break;
            case "DOUBLECLICK":
                Navigator.HandleDoubleClick();
                break;
            case "LAYERUP":
                Navigator.NavigateUp();
                break;
            case "SHOWHIDEFOLDERTREE":
                // The toggle goes through IsFolderTreeVisible and so ends up in App.Settings.
                SwitchFolderTreeView();
                break;
            case "REBUILD":
                // REBUILD starts the navigator's initialization again.
                Navigator.StartInit();
                break;
            case "REMOVEFILE":
                Navigator.StartRemoveFolder((FolderFolderEntry)Navigator.SelectedFile);
                break;
        }
    }

    private void SwitchFolderTreeView()
    {
        IsFolderTreeVisible = !IsFolderTreeVisible;
    }

    /// <summary>
    /// There is nothing to load, yet LoadDataRequested below still reports true.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return false;
    }
}
