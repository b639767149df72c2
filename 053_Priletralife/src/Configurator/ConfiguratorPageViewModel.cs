/*
 * Acts as the view model behind the page configurator, where a tree, a property grid and a ribbon
 * editor share one selection. The selection properties (SelectedItems, SelectedTreeItem,
 * SelectedTools, SelectedItem) feed into one another, and every change first passes through
 * CanChangeSelection, which commits any pending property-grid edit. The LastSelected* fields are
 * the state that AddTool, the ribbon actions and CreatePage read to decide where new tools, groups
 * and pages go. SetParent has to run before a page selection is left or a new page is built,
 * because both use ParentPage. Temporary ribbon categories and groups created in the new-page
 * dialog are removed again on cancel or on commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using seltania.controlsWPF;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator.Tools;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using Priletra.life.Resources;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using UICommand = DevExpress.Mvvm.UICommand;

namespace Priletra.life.Configurator;

/// <summary>
/// Holds the configurator's selection state and commands and raises change notifications for every
/// value derived from the current selection.
/// </summary>
public class ConfiguratorPageViewModel : ViewModelBase
{
    /// <summary>
    /// Wires each command to its private execute and can-execute handlers and builds the two dialog
    /// buttons used by StartEdit and StartUploadTemplateDialog.
    /// </summary>
    public ConfiguratorPageViewModel()
    {
        ToolCommand = new RelayCommand<ToolBase>(ToolCommandExecuted, ToolCommandCanExecute);
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        PropertyActionCommand = new RelayCommand<string>(PropertyActionCommandExecuted, PropertyActionCommandCanExecute);

        // The OK button is the default button and carries MessageResult.OK as its Id, which
        // StartEdit switches on to call CreatePage.
        EditOkDialogCommand = new UICommand
        {
            Id = MessageResult.OK, Caption = "Spei_chern", IsCancel = false, IsDefault = true
        };
        // The cancel button carries MessageResult.Cancel, which makes StartEdit call Clean. It is
        // also the only button given to the template upload dialog.
        EditCancelDialogCommand = new UICommand
            { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
    }
    
    public const string DefaultPageIcon = "page";
    private ConfiguratorPage _ParentPage;

    /// <summary>The parent ConfiguratorPage</summary>
    public ConfiguratorPage ParentPage => _ParentPage;

    /// <summary>
    /// Stores the owning page and raises ParentPage. This must happen before SelectedItem moves
    /// away from a page, because that path calls ParentPage.SavePage, and before GetNewPage, which
    /// assigns ParentPage as the new page's View.
    /// </summary>
    internal void SetParent(ConfiguratorPage ParentPage)
    {
        _ParentPage = ParentPage;
        Changed(nameof(ParentPage));
    }

    #region PageConfig ViewModel

    /// <summary>The selected/edited page configuration</summary>
    public PageConfigViewModel PageConfig { get; set; } = new();

    /// <summary>Raised when the selected page is changed</summary>
    public event SelectedPageChangedEventHandler SelectedPageChanged;

    public delegate void SelectedPageChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Backing field for LastSelectedPage; it is written only through the property setter, so the
    /// commit check and the change event always run.
    /// </summary>
    private CustomPageModel _LastSelectedPage;

    /// <summary>The page that is currently selected / edited</summary>
    public CustomPageModel LastSelectedPage
    {
        get => _LastSelectedPage;
        set
        {
            // Assigning the same page does nothing. If a pending property-grid edit cannot be
            // committed, the assignment is dropped and the old page stays current.
            if (_LastSelectedPage == value) return;
            if (!CanChangeSelection()) return;
            _LastSelectedPage = value;
            Changed();
            // The change notification goes out first and the SelectedPageChanged chain second, so
            // subscribers already read the new page.
            OnSelectedPageChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Has no setter of its own and simply passes through the current page's list, or null without
    /// a page. OnSelectedPageChanged therefore raises it explicitly.
    /// </summary>
    public IList<Priletra.life.Content.Orga.Ressourcen.ViewModels.ResourceTypeViewModel> Ressourcenarten 
        => LastSelectedPage?.Ressourcenarten;

    public CustomPageModel NewPage { get; set; }

    /// <summary>
    /// Subscribers run first. Then the new page recomputes its read-only state, and finally
    /// Ressourcenarten is re-announced because its value depends on the page.
    /// </summary>
    private void OnSelectedPageChanged(object sender, EventArgs e)
    {
        SelectedPageChanged?.Invoke(sender, e);
        LastSelectedPage?.UpdateReadOnly();
        RaisePropertyChanged(nameof(Ressourcenarten));
    }

    /// <summary>
    /// Default target of AddTool when no override is given. ToolCommandCanExecute refuses while it
    /// is null, and the SelectedItem setter sets it whenever a container is chosen.
    /// </summary>
    private IContainerTool _LastSelectedContainer;

    /// <summary>The last selected tool container, used for adding new tools allows to add them to the page, not to the selected nodes</summary>
    public IContainerTool LastSelectedContainer
    {
        get => _LastSelectedContainer;
        set
        {
            _LastSelectedContainer = value;
            Changed();
        }
    }

    /// <summary>
    /// Read by CreatePage as the group a new page is added to and by GetNewPage as the new page's
    /// Parent. It is set by the SelectedItem setter and by the ADDGROUP action.
    /// </summary>
    private RibbonGroup _LastSelectedGroup;

    /// <summary>The last selected ribbon group, used for allows to add new pages to the right group</summary>
    public RibbonGroup LastSelectedGroup
    {
        get => _LastSelectedGroup;
        set
        {
            _LastSelectedGroup = value;
            Changed();
        }
    }

    /// <summary>
    /// ADDGROUP can only execute while this is set, since a new group is appended to this
    /// category's RibbonGroups and CreatePage needs it before adding a page.
    /// </summary>
    private RibbonCategory _LastSelectedCategory;

    /// <summary>The last selected ribbon category, used for allows to add new pages to the right category</summary>
    public RibbonCategory LastSelectedCategory
    {
        get => _LastSelectedCategory;
        set
        {
            _LastSelectedCategory = value;
            Changed();
        }
    }

    /// <summary>
    /// Set only from the SelectedItem setter when a tool is chosen. Selecting a page, group or
    /// category does not clear it.
    /// </summary>
    private ToolBase _LastSelectedTool;

    /// <summary>The last selected tool, used for determining whether a tool can be added to the page</summary>
    public ToolBase LastSelectedTool
    {
        get => _LastSelectedTool;
        set
        {
            _LastSelectedTool = value;
            Changed();
        }
    }

    #endregion

    #region Tree View

    /// <summary>Gets or sets all data tree items that are currently selected</summary>
    public IEnumerable<object> SelectedItems
    {
        // Stored through GetValue/SetValue, with SelectedItemsChanged passed to SetValue as the
        // callback that runs after a new value is stored.
        get => GetValue<IEnumerable<object>>();
        set
        {
            // Re-assigning the same collection skips the commit check. A different collection is
            // refused when the pending property-grid edit cannot be committed.
            if (value != SelectedItems && !CanChangeSelection()) return;
            SetValue(value, SelectedItemsChanged);
        }
    }

    /// <summary>
    /// Runs after SelectedItems changes. A single item is pushed into SelectedItem, while
    /// multi-selection leaves SelectedItem as it was. The IsSelected flag of each top-level tool is
    /// then matched to membership. An empty or null selection is replaced by the current page:
    /// assigning new[] { LastSelectedPage } re-enters this method with one item and selects the
    /// page. Even with no page, the array holds one null element, so Any() is true and the
    /// recursion stops there.
    /// </summary>
    private void SelectedItemsChanged()
    {
        
        // Update SelectedItem
        if (SelectedItems?.Count() == 1 && SelectedItem != SelectedItems.Single())
            SelectedItem = SelectedItems.Single();

        // Only the page's Tools collection is synchronised here, whereas CanChangeSelection and
        // NotifySelectedItemChanged walk AllTools.
        if (SelectedItems is not null && LastSelectedPage is not null)
        {
            foreach (var tool in LastSelectedPage.Tools)
            {
                tool.IsSelected = SelectedItems.Contains(tool);
            }
        }

        // Prevent from SelectedItems beeing empty!
        if (SelectedItems == null || !SelectedItems.Any())
            SelectedItems = new[] { LastSelectedPage };

        // Update PropertyGrid SelectedObject
        Changed(nameof(SelectedItemPropertiesHeader));
    }

    /// <summary>Gets or sets a single Item that is currently selected</summary>
    public object SelectedTreeItem
    {
        get => GetValue<object>();
        set
        {
            if (value != SelectedTreeItem && !CanChangeSelection()) return;
            SetValue(value, SelectedTreeItemChanged);
        }
    }

    /// <summary>
    /// A single tree selection becomes a one-element SelectedItems. That flows through
    /// SelectedItemsChanged into SelectedItem, so the property grid follows the tree.
    /// </summary>
    private void SelectedTreeItemChanged()
    {
        SelectedItems = new[] { SelectedTreeItem };
    }

    /// <summary>Gets or sets the item in PropertyGrid</summary>
    private object _SelectedItem;

    /// <summary>Gets or sets the item in PropertyGrid</summary>
    public object SelectedItem
    {
        // Backing field read directly, so reading never triggers the commit or save checks of the
        // setter.
        get => _SelectedItem;
        set
        {
            // While this setter itself switches LastSelectedPage for a tool on another page,
            // nested SelectedItem assignments coming from page-change handlers are ignored.
            if (IsPageChangePending) return;
            if (value == _SelectedItem) return;
            if (!CanChangeSelection()) return;

            // Captures the previous tool before the field is overwritten, so UpdateSelectedTool
            // and the table-tool refresh can notify it after the change.
            var OldItem = _SelectedItem as ToolBase;

            // Check for changed Page
            if (_SelectedItem is CustomPageModel)
            {
                // Leaving a page for another page, group or category requires
                // ParentPage.SavePage(false) to succeed, and a failed save cancels the whole
                // selection change. Moving from a page to one of its tools does not save.
                if (value is CustomPageModel || value is RibbonGroup || value is RibbonCategory)
                {
                    if (!ParentPage.SavePage(false)) return;
                }
            }

            // Check for changed Page when the tool resides on another page
            if (value is ToolBase tool && tool.AssociatedPage != LastSelectedPage)
            {
                // The flag suppresses re-entrant selection while LastSelectedPage is switched to
                // the tool's page. The selected object is then the tool looked up by
                // InternalFieldName in that page, so it can be a different instance from value.
                IsPageChangePending = true;
                LastSelectedPage = tool.AssociatedPage;
                IsPageChangePending = false;
                _SelectedItem = CustomPageModel.FindToolByInternalFieldName(LastSelectedPage, tool.InternalFieldName);
            }
            else
            {
                // Same-page selection keeps value as is. An old table tool is told to refresh
                // IsSelectedTool, because its selected look depends on it.
                _SelectedItem = value;
                if (OldItem is TableTool oldTableTool) oldTableTool.Changed(nameof(ToolBase.IsSelectedTool));
            }

            // Mirrors tree-capable items into SelectedTreeItem. That chain reaches
            // SelectedItemsChanged, which finds SelectedItem already equal and stops, so there is
            // no loop.
            if (_SelectedItem is ITreeViewable)
            {
                SelectedTreeItem = _SelectedItem;
            }

            // First call notifies the previously selected tool and its container. A second call
            // after the LastSelected* updates notifies the new one.
            UpdateSelectedTool(OldItem);

            // These checks test value rather than _SelectedItem. Choosing a page also makes it
            // LastSelectedPage, so new tools default to the page root.
            if (value is IContainerTool containerItem)
            {
                LastSelectedContainer = containerItem;
                if (containerItem is CustomPageModel customPage)
                    LastSelectedPage = customPage;
            }

            if (value is ToolBase toolBase)
            {
                LastSelectedTool = toolBase;
            }

            // A group and a category are remembered separately. Selecting a group leaves
            // LastSelectedCategory untouched, and the reverse holds too.
            if (value is RibbonGroup group)
            {
                LastSelectedGroup = group;
            }
            else if (value is RibbonCategory category)
            {
                LastSelectedCategory = category;
            }

            // Update SelectedTool
            UpdateSelectedTool(_SelectedItem as ToolBase);
            
            // Update ViewModel
            App.Dispatcher.Invoke(NotifySelectedItemChanged);
        }
    }

    /// <summary>
    /// True only during the page switch inside the SelectedItem setter, so nested assignments of
    /// SelectedItem return immediately.
    /// </summary>
    private bool IsPageChangePending;

    /// <summary>
    /// Returns the edit service's verdict. With no IPropertyGridEditService registered, there is
    /// nothing to commit and it returns true.
    /// </summary>
    internal bool TryCommitPropertyEdit()
    {
        return GetService<IPropertyGridEditService>()?.TryCommit() ?? true;
    }

    /// <summary>
    /// Set while a restore callback is queued, so further selection attempts from the same UI
    /// gesture are refused without retrying the commit.
    /// </summary>
    private bool isSelectionRestorePending;

    /// <summary>
    /// Gate used by every selection setter. When the pending edit commits, selection may change.
    /// Otherwise it queues a dispatcher callback that re-raises SelectedTreeItem and every tool's
    /// IsSelected, so bound controls snap back to the unchanged model, and it returns false. The
    /// finally block clears the flag even if a notification throws, so selection is never locked
    /// permanently.
    /// </summary>
    internal bool CanChangeSelection()
    {
        if (isSelectionRestorePending) return false;
        if (TryCommitPropertyEdit()) return true;

        isSelectionRestorePending = true;
        App.Dispatcher.BeginInvoke(new Action(() =>
        {
            try
            {
                Changed(nameof(SelectedTreeItem));
                if (LastSelectedPage != null)
                {
                    foreach (var tool in LastSelectedPage.AllTools)
                        tool.Changed(nameof(ToolBase.IsSelected));
                }
            }
            finally
            {
                isSelectionRestorePending = false;
            }
        }));

        return false;
    }

    /// <summary>
    /// Called synchronously on the UI dispatcher at the end of the SelectedItem setter. It
    /// re-announces every property derived from the selection and then asks each tool of the page
    /// to refresh its bindings.
    /// </summary>
    private void NotifySelectedItemChanged()
    {
        Changed(nameof(SelectedItem));
        Changed(nameof(SelectedItems));
        Changed(nameof(SelectedTool));
        Changed(nameof(SelectedTools));
        Changed(nameof(SelectedPage));
        Changed(nameof(SelectedItemIsPage));
        Changed(nameof(IsPropertyGridEnabled));
        Changed(nameof(IsPropertyGridReadOnly));

        // The page exposes its own SelectedTool, so it is notified separately from this view
        // model's properties.
        LastSelectedPage?.Changed(nameof(CustomPageModel.SelectedTool));
        
        if (LastSelectedPage != null)
        {
            foreach (var tool in LastSelectedPage.AllTools)
            {
                // Notify all bindings
                tool.NotifyUpdateBindings();
            }
        }
    }

    #endregion

    #region Properties

    /// <summary>Gets the header shown above the properties of the selected items</summary>
    public string SelectedItemPropertiesHeader
    {
        // Zero or one item uses the per-item text; with no item, the switch falls to its discard
        // arm. Mixed types show the fixed common-properties text. Items all of one type get a
        // count suffix: three tools whose first is named Text give "Text-Eigenschaften (3)".
        get
        {
            if ((SelectedItems?.Count() ?? 0) <= 1)
                return GetSelectedItemPropertiesHeader(SelectedItems?.FirstOrDefault());

            // If items are not of same Type don't display info
            if (!SelectedItems.All(x => x.GetType() == SelectedItems.First().GetType()))
                return "Gemeinsame Eigenschaften";

            return GetSelectedItemPropertiesHeader(SelectedItems.First()) +
                   $" ({SelectedItems.Count()})";
        }
    }

    /// <summary>
    /// Arms are tried top to bottom, so page, group and category match before the generic ToolBase
    /// arm. A null item matches only the discard arm.
    /// </summary>
    private string GetSelectedItemPropertiesHeader(object item)
    {
        return item switch
        {
            CustomPageModel => "Seiten-Eigenschaften",
            RibbonGroup => "Gruppen-Eigenschaften",
            RibbonCategory => "Kategorie-Eigenschaften",
            ExpanderTool expanderTool => expanderTool.Name + "-Eigenschaften",
            ToolBase tool => tool.Name + "-Eigenschaften",
            _ => "Eigenschaften",
        };
    }

    /// <summary>Identifies whether selected item is the page itself</summary>
    public bool SelectedItemIsPage => SelectedItem is CustomPageModel;

    /// <summary>Identifies whether selected item is not the page itself</summary>
    public bool SelectedItemIsTool => SelectedItem is ToolBase;

    /// <summary>Identifies whether selected item is the page or a ToolContainer</summary>
    public bool SelectedItemIsContainer => SelectedItem is IContainerTool;

    /// <summary>Converts SelectedItem to ToolBase</summary>
    public ToolBase SelectedTool => SelectedItem as ToolBase;

    /// <summary>Converts SelectedItem to ToolContainer</summary>
    public IContainerTool SelectedContainerTool => SelectedItem as IContainerTool;

    /// <summary>Converts SelectedItem to CustomPageModel</summary>
    public CustomPageModel SelectedPage => SelectedItem as CustomPageModel;

    /// <summary>Gets or sets all tools that are currently selected</summary>
    public IEnumerable<object> SelectedTools
    {
        get => GetValue<IEnumerable<object>>();
        set
        {
            if (value != SelectedTools && !CanChangeSelection()) return;
            SetValue(value, SelectedToolsChanged);
        }
    }

    private void SelectedToolsChanged()
    {
        SelectedItems = SelectedTools?.ToArray();
    }

    /// <summary>Gets a value that indicates whether the PropertyGrid is readonly because the page is no longer editable</summary>
    public bool IsPropertyGridEnabled
    {
        // Ribbon categories and groups are always editable in the grid. Everything else follows
        // the current page's IsEditEnabled, and there is no edit without a page.
        get
        {
            if (SelectedItem is not null and RibbonCategory)
                return true;
            if (SelectedItem is not null and RibbonGroup)
                return true;

            return LastSelectedPage?.IsEditEnabled ?? false;
        }
    }

    /// <summary>Gets a value that indicates whether the PropertyGrid is readonly because the page is no longer editable</summary>
    public bool IsPropertyGridReadOnly => !IsPropertyGridEnabled;

    #endregion

    #region Helper

    /// <summary>Helper for updating Properties when changing Tools in TreeView</summary>
    private void UpdateSelectedTool(ToolBase Item)
    {
        // The old container is read from the item's Parent before notifying. It gets a
        // SelectedTool notification only when it is itself a tool, because a page container is
        // refreshed by NotifySelectedItemChanged instead.
        IContainerTool OldContainer = Item?.Parent;

        // Mark Old
        if (Item != null && OldContainer is ToolBase tool) tool.Changed(nameof(SelectedTool));

        // Mark New
        Changed(nameof(SelectedTool));
        // Lets the item re-evaluate whether it is the selected tool, which drives its highlighted
        // state.
        Item?.Changed(nameof(ToolBase.IsSelectedTool));
    }

    #endregion

    #region Tool Commands

    /// <summary>Gets or sets the Command that adds new Controls to the Page</summary>
    public RelayCommand<ToolBase> ToolCommand { get; set; }

    /// <summary>
    /// Adding needs a container, a tool and a page whose data category is not in
    /// NoPageDesCategories. The page must also be in state Bearbeitbar or Neu and last changed by
    /// the current user's acronym. Example: an editable page whose GeaendertUser belongs to another
    /// user yields false.
    /// </summary>
    private bool ToolCommandCanExecute(ToolBase Tool)
    {
        var canExecute = LastSelectedContainer != null &&
                         Tool != null &&
                         LastSelectedPage != null &&
                         !CustomPageModel.NoPageDesCategories.Contains(LastSelectedPage.DataCategory);
        if (canExecute)
        {
            canExecute = LastSelectedPage.State is Raldero.Types.Enums.CustomPageStates.Bearbeitbar or Raldero.Types.Enums.CustomPageStates.Neu;
            canExecute = canExecute && LastSelectedPage.TechDaten.GeaendertUser == MainModule.RightManager().User.Acronym;
        }

        return canExecute;
    }

    /// <summary>
    /// Re-evaluates CanExecute because the command may be invoked directly. A refusal shows an
    /// explanation instead of silently ignoring the click.
    /// </summary>
    private void ToolCommandExecuted(ToolBase Tool)
    {
        if (!ToolCommand.CanExecute(Tool))
        {
            Msg.Show(Strings.Names_SeitenKonfigurator, "Hinzufügen nicht möglich",
                "Dieser Seite können keine Elemente hinzugefügt werden.<br/>Dies kommt vor, wenn die Seite nicht bearbeitbar sowie die Datenherkunft eine Personenliste, eine Ressourcenart oder eine andere Seite ist.");
            return;
        }

        if (LastSelectedContainer != null)
        {
            if (LastSelectedPage?.State is Raldero.Types.Enums.CustomPageStates.Bearbeitbar or Raldero.Types.Enums.CustomPageStates.Neu &&
                LastSelectedPage.TechDaten.GeaendertUser == MainModule.RightManager().User.Acronym)
            {
                // The freshly created tool becomes the selection. When AddTool rejects the tool,
                // it returns null and that null is assigned as well.
                SelectedItem = AddTool(Tool, false);   
            }
            else
            {
                Msg.Show(Strings.Names_SeitenKonfigurator, "Hinzufügen nicht möglich",
                    "Die Seite ist derzeit schreibgeschützt.<br/>Ändern Sie die Bereitstellung der Seite, um Änderungen am Layout vorzunehmen.");   
            }
        }
        else
        {
            Msg.Show(Strings.Names_SeitenKonfigurator, "Hinzufügen nicht möglich",
                "Wählen Sie vorher eine Seite oder ein Seitenelement in der Seite, um ein neues Seitenelement hinzuzufügen.");
        }
    }

    /// <summary>Initializes a tool instance on a given container</summary>
    /// <param name="Tool">The tool instance to use</param>
    /// <param name="UseToolAsTemplate">Whether to use the tool as template (Clones settings to a new instance) or as new instance</param>
    /// <returns>Whether the Tool could be added</returns>
    internal ToolBase AddTool(ToolBase Tool, bool UseToolAsTemplate, bool UseToolInstance = false, IContainerTool OverrideContainer = null)
    {
        // A null tool is a caller error and throws instead of returning null, which is reserved
        // for validation failures.
        if (Tool == null) throw new ArgumentNullException(nameof(Tool), $"{nameof(Tool)} == null.");

        // Validate Tool (depends on PageLayout and Permissions)
        var IsValid = true;

        // Get Current Container
        IContainerTool CurrentContainer = OverrideContainer ?? LastSelectedContainer;

        // In table layout, only the layout and page category matter. The container-specific checks
        // in the else branch do not run.
        if (LastSelectedPage?.PageLayout == PageLayouts.Tabelle)
        {
            // Prüfen, ob das Element im Tabellenlayout zur Verfügung steht.
            if (!Tool.SupportsUseInTable)
            {
                IsValid = false;
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelement nicht verfügbar",
                    $"Im Tabellenlayout steht das Seitenelement \"{Tool.ToolboxName}\" nicht zur Verfügung.");
            }
            // Prüfen, ob die Seite überhaupt Elemente zulässt
            else if (LastSelectedPage.DataCategory == DataCategories.PersonenListeProfil)
            {
                IsValid = false;
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelemente nicht verfügbar",
                    "Die Seite stellt eine Personenliste dar." + "<br/><br/>Deshalb können keine Seitenelemente hinzugefügt werden.");
            }
            else if (LastSelectedPage.DataCategory == DataCategories.Ressourcenart)
            {
                IsValid = false;
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelemente nicht verfügbar",
                    "Die Seite stellt eine Ressourcenverwaltung dar." +
                    "<br/><br/>Deshalb können keine Seitenelemente hinzugefügt werden.");
            }
            else if (LastSelectedPage.DataCategory == DataCategories.EigeneSeite)
            {
                IsValid = false;
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelemente nicht verfügbar",
                    "Die Seite stellt eine andere Seite dar." +
                    "<br/><br/>Deshalb können keine Seitenelemente hinzugefügt werden. Fügen Sie Seitenelemente der ursprünglichen Seite hinzu.");
            }
        }
        else
        {
            // Test if in TableTool but Item not allowed
            if (CurrentContainer is TableTool)
            {
                if (!Tool.SupportsUseInTable)
                {
                    IsValid = false;
                    Msg.Show(Strings.Names_SeitenKonfigurator, "Tabellenelement nicht verfügbar",
                        $"In Tabellen steht das Element \"{Tool.ToolboxName}\" nicht zur Verfügung.");
                }
            }
            // Test if in Expander but Item not allowed
            else if (CurrentContainer is ExpanderTool)
            {
                if (Tool is TableTool)
                {
                    IsValid = false;
                    Msg.Show(Strings.Names_SeitenKonfigurator, "Tabellenelement nicht verfügbar",
                        "In Expandern steht das Element \"Tabelle\" nicht zur Verfügung.");
                }
            }
            // Test if moving Participation Items to not participation source
            else if (Tool is ITeilnahmeTool &&
                     LastSelectedPage?.DataCategory is not (DataCategories.TeilnehmerMitAuftrag or DataCategories.FälleMitAuftrag))
            {
                IsValid = false;
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelement nicht verfügbar",
                    $"Das Seitenelement \"{Tool.ToolboxName}\" kann nur verwendet werden, wenn die Datenherkunft der Seite eine Teilnahme beinhaltet, also Teilnahmedaten oder Fall-Dokumentationsdaten.");
            }
        }

        // Did we exit because of expanders?
        if (!IsValid) return null;
        
        // Find Matching Name
        var (ToolNameMask, Counter) =
            ((UseToolAsTemplate ? Tool.Caption.AsVariableName() : Tool.Name) + "{0}", 1);

        // Get Parent
        var Parent = SelectedItemIsContainer
            ? (IContainerTool)SelectedItem
            : SelectedItemIsTool
                ? SelectedTool.Parent
                : CurrentContainer;

        // Field names are compared without regard to case. Example: with Text1 and text2 present,
        // the counter climbs to 3 and the tool is named Text3. When an existing instance is
        // reused, no name is generated.
        if (!UseToolInstance)
        {
            // Increment until name exists
            while (Parent.Tools.Any(x => string.Compare(x.FieldName, string.Format(ToolNameMask, Counter), StringComparison.OrdinalIgnoreCase) == 0)) 
                Counter++;
        }

        // Get Added Tool
        if (OverrideContainer != null)
            Parent = OverrideContainer;

        // Setup Instance
        ToolBase AddedTool = UseToolInstance
            ? Tool
            : Tool.CreateInstance(string.Format(ToolNameMask, Counter), Parent);
        // A template run creates a new instance and then copies the template's settings into it
        // with CopyFrom(Tool, false). A reused instance is placed as it is.
        if (UseToolAsTemplate && !UseToolInstance) AddedTool.CopyFrom(Tool, false);

        // Calculate Index
        int Index = SelectedItemIsTool ? Parent.Tools.IndexOf(SelectedTool) : -1;
        // The index is -1 when no tool is selected or the selected tool is not in this parent, and
        // such tools are appended. Example: selected tool at index 2 of 5 means insertion at 3
        // with OrderIndex 3; if nothing is selected, it goes at the end with OrderIndex 5.
        if (Index < 0 || Index + 1 > Parent.Tools.Count)
        {
            // Add at Last Position
            Parent.Tools.Add(AddedTool);
            AddedTool.Parent = Parent;
            AddedTool.OrderIndex = Parent.Tools.Count - 1;
        }
        else
        {
            // Insert After Current Position
            Parent.Tools.Insert(Index + 1, AddedTool);
            AddedTool.Parent = Parent;
            AddedTool.OrderIndex = Index + 1;
        }

        // A table exposes its children through TableTools, which has to be re-raised for the grid
        // to show the new column.
        if (Parent is TableTool tableTools)
            tableTools.Changed(nameof(TableTool.TableTools));
        // Containers that are view models re-raise their has-tools flags, so placeholder and
        // content visibility switch once the first child arrives.
        if (Parent is ViewModelBase modelBase and IContainerTool)
        {
            modelBase.Changed(nameof(IContainerTool.HasNoToolsVisibility));
            modelBase.Changed(nameof(IContainerTool.HasToolsVisibility));
            modelBase.Changed(nameof(IContainerTool.HasTools));
            modelBase.Changed(nameof(IContainerTool.HasNoTools));   
        }

        return AddedTool;
    }

    #endregion

    #region Ribbon Actions

    /// <summary>Gets or sets the Command that applies an action for the selected item</summary>
    public RelayCommand<string> ActionCommand { get; set; }

    /// <summary>
    /// A null parameter is never executable. Filter editing needs a selected tool, and a group
    /// needs a category to go into. All other actions are always enabled.
    /// </summary>
    private bool ActionCommandCanExecute(string Parameter)
    {
        return Parameter switch
        {
            "EditFilterCriteria" => SelectedTool != null,
            "ADDGROUP" => LastSelectedCategory != null,
            null => false,
            _ => true
        };
    }

    /// <summary>
    /// Dispatches ribbon actions by string parameter. Unknown strings pass CanExecute but match no
    /// case here, so nothing happens.
    /// </summary>
    private void ActionCommandExecuted(string Parameter)
    {
        string entryString = null;
        switch (Parameter)
        {
            // Neue Kategorie hinzufügen
            case "ADDCATEGORY":
                // entryString is filled only when the input dialog is confirmed. A cancelled
                // dialog leaves the ribbon unchanged.
                if (Input.Show("Neue Kategorie", "Geben Sie den Titel der neuen Kategorie ein:", ref entryString, Input.InputTypes.Text, 100))
                {
                    // IsNewCategory marks the category as temporary, so Clean or CreatePage can
                    // remove it if no page ends up in it.
                    var Category = new RibbonCategory(this)
                    {
                        RibbonTitle = entryString, IsNewCategory = true
                    };
                    PageConfig.RibbonCategories.Add(Category);
                    LastSelectedCategory = Category;
                }

                break;

            // Neue Gruppe hinzufügen
            case "ADDGROUP":
                if (Input.Show("Neue Gruppe", "Geben Sie den Titel der neuen Gruppe ein:", ref entryString, Input.InputTypes.Text, 200))
                {
                    // The group is created under LastSelectedCategory and flagged as new, so it
                    // can be discarded in the same way as a temporary category.
                    var Group = new RibbonGroup(LastSelectedCategory) {RibbonTitle = entryString, IsNewGroup = true};
                    LastSelectedCategory.RibbonGroups.Add(Group);
                    LastSelectedGroup = Group;
                }

                break;

            // Targets the page being created when there is one, otherwise the selected page. One
            // of the two must be non-null.
            case "ChoosePersonListProfile":
                if ((NewPage ?? SelectedPage).DataCategory == DataCategories.PersonenListeProfil)
                    StartChoosingPersonListProfile();
                else Msg.Show(Strings.Names_SeitenKonfigurator, "Aktion unzulässig",
                    "Die Auswahl eines Personenlistenprofils ist nur erforderlich und zulässig, wenn bei der Seite als Datenherkunft die \"Personenliste\" konfiguriert ist." +
                    "<br /><br/>Der Vorgang wird abgebrochen.");

                break;

            // Only pages whose data category is one of these six can be chosen as the page to
            // display.
            case "ChooseCustomPage":
                if ((NewPage ?? SelectedPage).DataCategory == DataCategories.EigeneSeite)
                    StartChoosingCustomPage(
                        DataCategories.Fall,
                        DataCategories.FälleMitAuftrag,
                        DataCategories.Mitarbeiter,
                        DataCategories.Mitglied,
                        DataCategories.Teilnehmer,
                        DataCategories.TeilnehmerMitAuftrag
                    );
                else Msg.Show(Strings.Names_SeitenKonfigurator, "Aktion unzulässig",
                    "Die Auswahl einer 'Eigenen Seite' ist nur erforderlich und zulässig, wenn bei der Seite als Datenherkunft eine \"Eigene Seite\" konfiguriert ist." +
                    "<br /><br/>Der Vorgang wird abgebrochen.");

                break;

            // SelectedTool is non-null here because CanExecute requires it. It is passed as the
            // ISupportViewCondition the dialog edits.
            case "EditFilterCriteria":
                StartDisplayConditionDialog(SelectedTool);
                break;
        }
    }

    /// <summary>
    /// On OK, the chosen page's Id is written to the new or selected page. If the dialog is
    /// confirmed with no selection, CustomPageId becomes null.
    /// </summary>
    private void StartChoosingCustomPage(params DataCategories[] ValidDataCategories)
    {
        var dialogService = GetDialogService("SelectCustomPageDialog");
        var customPageDialogVm = new SelectCustomPageDialogViewModel(ValidDataCategories);
        if (dialogService.ShowDialog(MessageButton.OKCancel, "Seite wählen", customPageDialogVm) ==
            MessageResult.OK)
        {
            (NewPage ?? SelectedPage).CustomPageId = customPageDialogVm.SelectedItem?.Id;
        }
    }

    /// <summary>
    /// Only profiles from an online directory are accepted and their ID stored. Another non-null
    /// file only triggers a warning, and a cancelled file dialog does nothing.
    /// </summary>
    private void StartChoosingPersonListProfile()
    {
        var SelectedFile = Dialog.ShowFileDialog();
        if (SelectedFile is OnlineDirectoryEntryFile { } File)
        {
            (NewPage ?? SelectedPage).PersonListProfileID = File.ID;
        }
        else if (SelectedFile != null)
        {
            Msg.Show(Strings.Names_SeitenKonfigurator, "Auswahl unzulässig",
                "Es kann ausschließlich ein Listenprofil verwendet werden, das in einer Online-Bibliothek gespeichert wurde. Lokal gespeicherte Profile können nicht verwendet werden." +
                "<br /><br/>Der Vorgang wird abgebrochen.", icon: MsgIcons.Warning);
        }
    }

    /// <summary>
    /// Builds the condition editor from the new, selected or current page, in that order of
    /// preference, and preloads any existing condition. On OK, ApplyFilterAction runs before the
    /// criteria string is read back into the tool.
    /// </summary>
    internal void StartDisplayConditionDialog(ISupportViewCondition tool)
    {
        var dialogService = GetDialogService("DisplayConditionEditDialog");
        var displayConditionVm = new DisplayConditionEditViewModel((NewPage ?? SelectedPage ?? LastSelectedPage).GetPresentationInfoData());
        if (tool.HasViewCondition) displayConditionVm.SetFilterCriteriaByString(tool.GetViewCondition());
        if (dialogService.ShowDialog(MessageButton.OKCancel, "Darstellungsbedingung bearbeiten",
                displayConditionVm) == MessageResult.OK)
        {
            displayConditionVm.ApplyFilterAction();
            tool.ViewCondition = displayConditionVm.GetFilterCriteriaString();
        }
    }

    #endregion

    #region Property Actions

    /// <summary>Gets or sets the Command that applies an action for the selected property of current item</summary>
    public RelayCommand<string> PropertyActionCommand { get; set; }

    /// <summary>
    /// The parameter is ignored. Executing needs only a selection and a focused property.
    /// </summary>
    private bool PropertyActionCommandCanExecute(string @string)
    {
        return SelectedItems != null && SelectedPropertyPath != null;
    }

    /// <summary>
    /// Only the RemoveValue action does anything; it sets the focused property to null on every
    /// selected item. SelectedPropertyPath is resolved with GetProperty as a single property name,
    /// so an item lacking that property is skipped. An exception from a setter is swallowed, so the
    /// remaining items are still processed.
    /// </summary>
    private void PropertyActionCommandExecuted(string Action)
    {
        foreach (var SelectedItem in SelectedItems)
        {
            var Property = SelectedItem.GetType().GetProperty(SelectedPropertyPath);
            if (Property == null || Action != "RemoveValue") continue;
            try
            {
                Property.SetValue(SelectedItem, null);
            }
            catch (Exception)
            {
                // Catch exception
            }
        }
    }

    /// <summary>
    /// Updated by the property grid's focus. Together with SelectedItems, it decides whether
    /// PropertyActionCommand can run.
    /// </summary>
    private string _SelectedPropertyPath;

    /// <summary>Gets or sets the currently focused PropertyGrid's property</summary>
    public string SelectedPropertyPath
    {
        get => _SelectedPropertyPath;
        set
        {
            _SelectedPropertyPath = value;
            Changed();
        }
    }

    #endregion

    #region New Page Editing

    /// <summary>
    /// Created in the constructor and reused by StartEdit, while the cancel command is also reused
    /// by the upload dialog.
    /// </summary>
    internal DevExpress.Mvvm.UICommand EditOkDialogCommand;
    internal DevExpress.Mvvm.UICommand EditCancelDialogCommand;

    /// <summary>
    /// NewPage is set before the dialog opens, so ribbon actions such as ChooseCustomPage target
    /// the page being created rather than SelectedPage.
    /// </summary>
    public void StartNewPage()
    {
        NewPage = GetNewPage();
        StartEdit(NewPage);
    }

    /// <summary>
    /// OK hands the page to CreatePage and Cancel discards temporary ribbon entries. Any other
    /// result leaves everything as it is.
    /// </summary>
    private void StartEdit(CustomPageModel Page)
    {
        if (GetDialogService("EditDialog")
                .ShowDialog(new List<UICommand> { EditOkDialogCommand, EditCancelDialogCommand },
                    "Neue Seite erstellen", Page).Id is MessageResult result)
        {
            switch (result)
            {
                case MessageResult.OK:
                    CreatePage(Page);
                    break;

                case MessageResult.Cancel:
                    // Clean Temporary Added RibbonCategories and Groups
                    Clean();
                    break;
            }
        }
    }

    /// <summary>
    /// Iterates over ToList copies, so categories and groups can be removed during the loop. A new
    /// category goes as a whole together with its groups; in an existing category, only new groups
    /// are removed. NewPage is cleared afterwards.
    /// </summary>
    private void Clean()
    {
        foreach (var RibbonCategory in PageConfig.RibbonCategories.ToList())
        {
            if (RibbonCategory.IsNewCategory)
                // Entferne komplette Kategorie
                PageConfig.RibbonCategories.Remove(RibbonCategory);
            else
            {
                // Entferne neue Gruppen
                foreach (var RibbonGroup in RibbonCategory.RibbonGroups.ToList())
                {
                    if (RibbonGroup.IsNewGroup) RibbonCategory.RibbonGroups.Remove(RibbonGroup);
                }
            }
        }

        NewPage = null;
    }

    /// <summary>
    /// Requires a selected category and group. Pages whose data source needs a target (person list
    /// profile, resource type or another page) are refused until that Id is set. NewPage is the
    /// same object as Entry when called from StartEdit.
    /// </summary>
    private void CreatePage(CustomPageModel Entry)
    {
        if (LastSelectedCategory != null)
        {
            if (LastSelectedGroup != null)
            {
                // Prüfe, ob die Seite sinnvoll erstellt wird.
                // Z. B. kann keine Seite vom Typ "Personenliste" erstellt werden, wenn
                // kein Listenprofil ausgewählt wurde.
                switch (NewPage.DataCategory)
                {
                    case DataCategories.PersonenListeProfil:
                        if (!NewPage.PersonListProfileID.HasValue)
                        {
                            Msg.Show(Strings.Names_SeitenKonfigurator, "Seite kann nicht hinzugefügt werden",
                                "Sie haben als Datenherkunft die \"Personenliste\" ausgewählt. Es fehlt jedoch das Listenprofil, auf dem die Liste basieren soll." +
                                "<br /><br />Wählen Sie das Listenprofil aus, bevor Sie fortfahren.", icon: MsgIcons.Warning);
                            return;
                        }

                        break;
                    case DataCategories.Ressourcenart:
                        if (!NewPage.RessourcenArtId.HasValue)
                        {
                            Msg.Show(Strings.Names_SeitenKonfigurator, "Seite kann nicht hinzugefügt werden",
                                "Sie haben als Datenherkunft die \"Ressourcenart\" ausgewählt. Es fehlt jedoch die Ressourcenart, die verwaltet werden soll." +
                                "<br /><br />Wählen Sie die Ressourcenart aus, bevor Sie fortfahren.", icon: MsgIcons.Warning);
                            return;
                        }

                        break;
                    case DataCategories.EigeneSeite:
                        if (!NewPage.CustomPageId.HasValue)
                        {
                            Msg.Show(Strings.Names_SeitenKonfigurator, "Seite kann nicht hinzugefügt werden",
                                "Sie haben als Datenherkunft die \"Eigene Seite\" ausgewählt. Es fehlt jedoch die Seite, die dargestellt werden soll." +
                                "<br /><br />Wählen Sie die Seite aus, bevor Sie fortfahren.", icon: MsgIcons.Warning);
                            return;
                        }

                        break;
                }

                // Gehe die Ribbons durch und versteckte auf allen Seiten die temporären Elemente
                foreach (var Category in PageConfig.RibbonCategories.Where(x => x != LastSelectedCategory).ToList())
                {
                    if (Category.IsNewCategory)
                        PageConfig.RibbonCategories.Remove(Category);
                    else
                    {
                        foreach (var Group in Category.RibbonGroups.Where(x => x != LastSelectedGroup).ToList())
                        {
                            if (Group.IsNewGroup)
                                Category.RibbonGroups.Remove(Group);
                        }
                    }
                }

                // Add
                Entry.Parent = LastSelectedGroup;
                // Attaching to the group and re-raising RibbonCategories makes the ribbon tree
                // show the page. Selecting it may first save a previously selected page through
                // the SelectedItem setter.
                LastSelectedGroup.CustomPages.Add(Entry);
                PageConfig.Changed(nameof(PageConfig.RibbonCategories));
                SelectedItem = Entry;
            }
            else
            {
                Msg.Show("Seite hinzufügen", "Seite kann nicht hinzugefügt werden",
                    "Es wurde keine Gruppe ausgewählt. Geben Sie eine Gruppe an oder brechen Sie den Vorgang ab.", icon: MsgIcons.Warning);
                // Returning here leaves NewPage set, whereas the path that adds the page clears
                // it.
                return; // Cancel
            }
        }
        else
        {
            Msg.Show("Seite hinzufügen", "Seite kann nicht hinzugefügt werden",
                "Es wurde keine Kategorie ausgewählt. Geben Sie eine Kategorie an oder brechen Sie den Vorgang ab.", icon: MsgIcons.Warning);
            return; // Cancel
        }

        NewPage = null;
    }

    /// <summary>
    /// The new page starts in state Neu with a form layout and the current user's acronym as
    /// GeaendertUser, which lets ToolCommandCanExecute accept tools on it. UpdateReadOnly runs last
    /// because it depends on the values set before it.
    /// </summary>
    private CustomPageModel GetNewPage()
    {
        var NewItem = new CustomPageModel
        {
            Icon = DefaultPageIcon, State = Raldero.Types.Enums.CustomPageStates.Neu, PageLayout = PageLayouts.Formular
        };
        NewItem.TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType
            {
                GeaendertUser = MainModule.RightManager().User.Acronym };
        NewItem.View = ParentPage;
        NewItem.Parent = LastSelectedGroup;
        NewItem.UpdateReadOnly();

        return NewItem;
    }

    #endregion

    #region  Helper

    /// <summary>
    /// SingleOrDefault yields a default pair with null key and value when no icon matches, and
    /// throws when the key occurs more than once.
    /// </summary>
    internal static KeyValuePair<string, Tuple<DataTemplate, DataTemplate>> GetIcon(string Key)
    {
        return Listings.Icons.SingleOrDefault(x => x.Key == Key);
    }

    #endregion

    #region IChangeTracking

    /// <summary>
    /// Change tracking from the base class is switched off for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    #endregion

    #region IRemoteTemplateSubject

    /// <summary>
    /// Uploads the current page's database entry as a template. LastSelectedPage must be set, and
    /// the dialog offers only the cancel command as a button.
    /// </summary>
    public void StartUploadTemplateDialog()
    {
        var uploadVm = new UploadEigeneSeitenTemplateViewModel(LastSelectedPage.DbEntry);
        GetDialogService("UploadTemplateDialog")
            .ShowDialog(new[] { EditCancelDialogCommand },
                "Vorlage veröffentlichen",
                uploadVm);
    }

    #endregion
}
