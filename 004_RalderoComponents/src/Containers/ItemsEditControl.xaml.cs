/*
 * A ListBox that switches its control template between NormalTemplate and NoItemsTemplate as items
 * come and go, and builds DevExpress popup menus from the BarItems collection. Each BarItem's role
 * comes from the attached CommandUsage value: the NoItemsCommand item's Command and
 * CommandParameter are bound into this control, NoItemsPopup items form a separate menu for the
 * empty state, and the DoubleClick item runs on double-click. Items are selected on hover by
 * ItemsEditItem containers and selection is cleared when the mouse leaves. IsSelectionLocked and
 * the open state of the popup keep the selection in place while a menu or double-click command
 * uses it.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Raldero.Components.Containers;

/// <summary>
/// Tells designers and tooling that ItemContainerStyle targets ItemsEditItem, the container type
/// created in GetContainerForItemOverride.
/// </summary>
[StyleTypedProperty(Property = nameof(ItemContainerStyle),
                    StyleTargetType = typeof(ItemsEditItem))]
public class ItemsEditControl : ListBox
{
    public static readonly DependencyProperty
        ItemTemplateProperty,
        NormalTemplateProperty,
        NoItemsTemplateProperty,
        ShowCustomNoItemsContentProperty,
        ShowDefaultNoItemsContentProperty,
        NoItemsContentTemplateProperty,
        NoItemsCommandProperty,
        NoItemsCommandParameterProperty,
        NoItemsCommandTextProperty;

    /// <summary>
    /// Of these properties, only NormalTemplate, NoItemsTemplate and NoItemsContentTemplate get
    /// change callbacks; the rest just store values for the template to bind to.
    /// </summary>
    static ItemsEditControl()
    {
        ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(ItemsEditControl));

        NormalTemplateProperty = DependencyProperty.Register(
            nameof(NormalTemplate),
            typeof(ControlTemplate),
            typeof(ItemsEditControl),
            new PropertyMetadata(OnNormalTemplateChanged));

        NoItemsTemplateProperty = DependencyProperty.Register(
            nameof(NoItemsTemplate),
            typeof(ControlTemplate),
            typeof(ItemsEditControl),
            new PropertyMetadata(OnNoItemsTemplateChanged));

        ShowCustomNoItemsContentProperty = DependencyProperty.Register(
            nameof(ShowCustomNoItemsContent),
            typeof(bool),
            typeof(ItemsEditControl),
            new PropertyMetadata(false));

        ShowDefaultNoItemsContentProperty = DependencyProperty.Register(
            nameof(ShowDefaultNoItemsContent),
            typeof(bool),
            typeof(ItemsEditControl),
            new PropertyMetadata(false));

        NoItemsContentTemplateProperty = DependencyProperty.Register(
            nameof(NoItemsContentTemplate),
            typeof(DataTemplate),
            typeof(ItemsEditControl),
            new PropertyMetadata(OnNoItemsContentTemplateChanged));

        NoItemsCommandProperty = DependencyProperty.Register(
            nameof(NoItemsCommand),
            typeof(ICommand),
            typeof(ItemsEditControl));

        NoItemsCommandParameterProperty = DependencyProperty.Register(
            nameof(NoItemsCommandParameter),
            typeof(object),
            typeof(ItemsEditControl));

        NoItemsCommandTextProperty = DependencyProperty.Register(
            nameof(NoItemsCommandText),
            typeof(string),
            typeof(ItemsEditControl),
            new PropertyMetadata("Neuen Eintrag hinzufügen..."));

        // Makes WPF look up a default style keyed by this type instead of using the ListBox style.
        DefaultStyleKeyProperty.OverrideMetadata(
            typeof(ItemsEditControl), new FrameworkPropertyMetadata(typeof(ItemsEditControl)));
    }

    public ObservableCollection<BarItem> BarItems { get; set; } = [];

    public ItemsEditControl()
    {
        // Subscribing in the constructor means bar items added from XAML after construction still
        // get their DataContext and command bindings.
        BarItems.CollectionChanged += BarItemsChanged;
    }

    public DataTemplate ItemTemplate
    {
        get => (DataTemplate) GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public ControlTemplate NormalTemplate
    {
        get => (ControlTemplate) GetValue(NormalTemplateProperty);
        set => SetValue(NormalTemplateProperty, value);
    }

    /// <summary>
    /// A null new value is ignored, so clearing NormalTemplate leaves the current Template in
    /// place.
    /// </summary>
    private static void OnNormalTemplateChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue != null)
        {
            ((ItemsEditControl) d).EvaluateTemplate();
        }
    }

    public ControlTemplate NoItemsTemplate
    {
        get => (ControlTemplate) GetValue(NoItemsTemplateProperty);
        set => SetValue(NoItemsTemplateProperty, value);
    }

    private static void OnNoItemsTemplateChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue != null)
        {
            ((ItemsEditControl) d).EvaluateTemplate();
        }
    }

    [Browsable(false)]
    public bool ShowCustomNoItemsContent
    {
        get => (bool) GetValue(ShowCustomNoItemsContentProperty);
        set => SetValue(ShowCustomNoItemsContentProperty, value);
    }

    public bool ShowDefaultNoItemsContent
    {
        get => (bool) GetValue(ShowDefaultNoItemsContentProperty);
        set => SetValue(ShowDefaultNoItemsContentProperty, value);
    }

    public DataTemplate NoItemsContentTemplate
    {
        get => (DataTemplate) GetValue(NoItemsContentTemplateProperty);
        set => SetValue(NoItemsContentTemplateProperty, value);
    }

    /// <summary>
    /// ShowCustomNoItemsContent is true only for a non-null template that is not the resource named
    /// NoItemsDefaultContentTemplate. FindResource throws if that resource cannot be found.
    /// </summary>
    private static void OnNoItemsContentTemplateChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var itemsEdit = (ItemsEditControl) d;

        if (e.NewValue != null)
        {
            itemsEdit.ShowCustomNoItemsContent =
                itemsEdit.FindResource("NoItemsDefaultContentTemplate") != e.NewValue;
        }
        else
        {
            itemsEdit.ShowCustomNoItemsContent = false;
        }
    }

    public ICommand NoItemsCommand
    {
        get => (ICommand) GetValue(NoItemsCommandProperty);
        set => SetValue(NoItemsCommandProperty, value);
    }

    public object NoItemsCommandParameter
    {
        get => GetValue(NoItemsCommandParameterProperty);
        set => SetValue(NoItemsCommandParameterProperty, value);
    }

    public string NoItemsCommandText
    {
        get => (string) GetValue(NoItemsCommandTextProperty);
        set => SetValue(NoItemsCommandTextProperty, value);
    }

    /// <summary>
    /// Computed on each read and raises no change notification.
    /// </summary>
    public bool HasBarItems => BarItems.Any();

    // Binds the command of the BarItem marked with CommandUsages.NoItemsCommand
    // to NoItemsCommand and NoItemsCommandParameter.
    private void BarItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only Add actions are handled; removing or resetting BarItems leaves existing bindings as
        // they are.
        if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
        {
            BarItem[] barItems = e.NewItems.OfType<BarItem>().ToArray();

            foreach (BarItem x in barItems)
            {
                // Binding each new bar item's DataContext to this control's DataContext lets
                // bindings declared on the bar item resolve against the same data.
                var binding = new Binding(nameof(DataContext))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                };

                BindingOperations.SetBinding(x, FrameworkContentElement.DataContextProperty, binding);
            }

            // This searches all BarItems, not only the new ones, so the command bindings are set
            // again after every add. SingleOrDefault throws if more than one item is marked
            // NoItemsCommand.
            var createNewItemBarItem = BarItems.SingleOrDefault(
                x => ItemsEditHelper.GetCommandUsage(x) is CommandUsages.NoItemsCommand);

            if (createNewItemBarItem != null)
            {
                var commandBinding = new Binding(nameof(createNewItemBarItem.Command))
                {
                    Source = createNewItemBarItem
                };

                var commandParamBinding = new Binding(nameof(createNewItemBarItem.CommandParameter))
                {
                    Source = createNewItemBarItem
                };

                // Because these are bindings rather than copied values, later changes to the bar
                // item's Command or CommandParameter reach NoItemsCommand and
                // NoItemsCommandParameter.
                BindingOperations.SetBinding(this, NoItemsCommandProperty, commandBinding);
                BindingOperations.SetBinding(this, NoItemsCommandParameterProperty, commandParamBinding);
            }
        }
    }

    public PopupMenu? NoItemsPopupMenu => GetNoItemsPopupMenu();

    /// <summary>
    /// The menu is built once and cached. If no bar item is marked NoItemsPopup, null is returned
    /// and nothing is cached, so a later read checks again. Items added after the menu is built are
    /// not linked into it.
    /// </summary>
    private PopupMenu? GetNoItemsPopupMenu()
    {
        if (noItemsPopupMenu != null)
        {
            return noItemsPopupMenu;
        }

        BarItem[] relevantBarItems = BarItems
            .Where(x => ItemsEditHelper.GetCommandUsage(x) == CommandUsages.NoItemsPopup)
            .ToArray();

        if (relevantBarItems.Length == 0)
        {
            return noItemsPopupMenu;
        }

        noItemsPopupMenu = new PopupMenu();
        // The item-dependent flag is false because an empty list has no SelectedItem for the
        // commands to act on.
        LinkBarItemsToPopup(relevantBarItems, isItemDepended: false, noItemsPopupMenu);

        return noItemsPopupMenu;
    }

    public bool IsPopupOpen => popupMenu?.IsOpen == true;

    public PopupMenu PopupMenu => GetPopupMenu();

    /// <summary>
    /// The menu is created on first access and reused after that.
    /// </summary>
    private PopupMenu GetPopupMenu()
    {
        if (popupMenu == null)
        {
            CreatePopup();
        }

        // Locking selection when the menu opens stops hover and mouse-leave from changing the item
        // that the menu commands target.
        popupMenu.Opened += (_, _) => { LockSelection(); };

        return popupMenu;
    }

    /// <summary>
    /// Every BarItem is linked, whatever its CommandUsage, and each gets the SelectedItem parameter
    /// binding described in LinkBarItemsToPopup.
    /// </summary>
    private void CreatePopup()
    {
        popupMenu = new PopupMenu();
        popupMenu.Closed += PopupMenuClosed;

        BarItem[] relevantBarItems = BarItems.ToArray();

        LinkBarItemsToPopup(relevantBarItems, isItemDepended: true, popupMenu);
    }

    private void LinkBarItemsToPopup(
        BarItem[] relevantBarItems,
        bool isItemDepended,
        PopupMenu menu)
    {
        foreach (BarItem barItem in relevantBarItems)
        {
            // The SelectedItem binding is added only when CommandParameter has no value, no local
            // value and no binding, so any parameter that was set explicitly is kept. For example,
            // an item with CommandParameter="{Binding X}" keeps it, while an item with nothing set
            // acts on the hovered or selected row.
            if (isItemDepended
                && barItem.GetValue(BarItem.CommandParameterProperty) == null
                && barItem.ReadLocalValue(BarItem.CommandParameterProperty) == DependencyProperty.UnsetValue
                && BindingOperations.GetBinding(barItem, BarItem.CommandParameterProperty) == null)
            {
                // If the BarItem's CommandParameter is not set,
                // we bind it to the SelectedItem of the ItemsEditControl.
                var selectedItemBinding = new Binding(nameof(SelectedItem))
                {
                    Source = this
                };

                BindingOperations.SetBinding(barItem, BarItem.CommandParameterProperty, selectedItemBinding);
            }

            // A single BarItem can be linked into both the item menu and the no-items menu,
            // because each menu gets its own link.
            menu.ItemLinks.Add(barItem.CreateLink());
        }
    }

    /// <summary>
    /// Selection is kept after closing so that a command started from the menu still sees it. It is
    /// cleared only if the mouse has already left the control, because OnMouseLeave skipped
    /// clearing while the popup was open.
    /// </summary>
    private void PopupMenuClosed(object? sender, EventArgs e)
    {
        UnlockSelection(false);

        if (!IsMouseOver)
        {
            ClearSelection();
        }
    }

    /// <summary>
    /// ItemsEditItem reads this flag to suppress hover selection.
    /// </summary>
    internal bool IsSelectionLocked;

    PopupMenu? noItemsPopupMenu;
    PopupMenu? popupMenu;

    private void LockSelection()
    {
        IsSelectionLocked = true;
    }

    private void UnlockSelection(bool clearSelection = true)
    {
        IsSelectionLocked = false;

        if (clearSelection)
        {
            ClearSelection();
        }
    }

    /// <summary>
    /// Selection is locked while the command runs and then cleared. SingleOrDefault throws if two
    /// bar items are marked DoubleClick.
    /// </summary>
    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
        LockSelection();

        BarItem? defaultCommandBarItem =
            BarItems.SingleOrDefault(x => ItemsEditHelper.GetCommandUsage(x) is CommandUsages.DoubleClick);

        ICommand? defaultCommand = defaultCommandBarItem?.Command;

        // Nothing runs when there is no DoubleClick item, when it has no command, or when
        // CanExecute returns false for its parameter.
        if (defaultCommand?.CanExecute(defaultCommandBarItem.CommandParameter) == true)
        {
            defaultCommand.Execute(defaultCommandBarItem.CommandParameter);
        }

        UnlockSelection(true);
    }

    /// <summary>
    /// Each container gets a reference to this control so it can check IsSelectionLocked on hover.
    /// </summary>
    protected override DependencyObject GetContainerForItemOverride()
    {
        return new ItemsEditItem(this);
    }

    /// <summary>
    /// While a popup is open or selection is locked, the hovered item stays selected so commands
    /// still target it.
    /// </summary>
    protected override void OnMouseLeave(MouseEventArgs e)
    {
        if (!IsPopupOpen && !IsSelectionLocked)
        {
            ClearSelection();
        }

        base.OnMouseLeave(e);
    }

    private void ClearSelection()
    {
        SelectedItem = null;
    }

    /// <summary>
    /// Re-checking the template here switches to the no-items template when the last item goes, and
    /// back when the first item arrives.
    /// </summary>
    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnItemsChanged(e);

        EvaluateTemplate();
    }

    protected override void OnItemsSourceChanged(IEnumerable? oldValue, IEnumerable? newValue)
    {
        base.OnItemsSourceChanged(oldValue, newValue);

        EvaluateTemplate();
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        // This duplicates the check in OnItemsSourceChanged, so a change of ItemsSource evaluates
        // the template twice; EvaluateTemplate only assigns when a switch is needed.
        if (e.Property == ItemsSourceProperty)
        {
            EvaluateTemplate();
        }
    }

    /// <summary>
    /// Only two transitions happen. With items and any template other than NormalTemplate,
    /// NormalTemplate is set. With no items and NormalTemplate active, NoItemsTemplate is set. With
    /// no items and some other template active, such as the style's initial template, nothing
    /// changes.
    /// </summary>
    private void EvaluateTemplate()
    {
        if (HasItems && Template != NormalTemplate)
        {
            Template = NormalTemplate;
        }
        else if (!HasItems && Template == NormalTemplate)
        {
            Template = NoItemsTemplate;
        }
    }
}

public class ItemsEditHelper : DependencyObject
{
    /// <summary>
    /// No metadata is given, so an element without the property set reads the default CommandUsages
    /// value.
    /// </summary>
    public static readonly DependencyProperty CommandUsageProperty = DependencyProperty.RegisterAttached(
        "CommandUsage",
        typeof(CommandUsages),
        typeof(ItemsEditHelper));

    public static CommandUsages GetCommandUsage(DependencyObject d)
    {
        return (CommandUsages) d.GetValue(CommandUsageProperty);
    }

    public static void SetCommandUsage(DependencyObject d, CommandUsages value)
    {
        d.SetValue(CommandUsageProperty, value);
    }
}
