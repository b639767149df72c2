/*
 * Adds AI actions to a text editor in two ways. Depending on ActionPlacement, it places either an
 * entry in the control's flyout items or a button in its button list. It also adds a submenu to
 * the inner TextBox's default context menu each time that menu opens. The menu is found at open
 * time by scanning the current presentation sources for a popup whose child is an open ContextMenu
 * targeting this TextBox. Accepted text is written through EditValue and pushed to the binding
 * source.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Raldero.ai.Desktop.Enums;
using Raldero.Components.ActionMenu;
using Raldero.Components.Miscellaneous;
using DevExpress.Xpf.Editors;

namespace Raldero.ai.Desktop.Behaviors;

public class AiTextModificationBehavior : AiBehavior<Raldero.Components.Editors.TextEdit>
{
    /// <summary>
    /// Changing the placement at runtime removes the current item and adds the new one through
    /// UpdateActionPlacement.
    /// </summary>
    public static readonly DependencyProperty ActionPlacementProperty = DependencyProperty.Register(
        nameof(ActionPlacement),
        typeof(AiActionPlacement),
        typeof(AiTextModificationBehavior),
        new PropertyMetadata(AiActionPlacement.Flyout, OnActionPlacementChanged),
        value => Enum.IsDefined<AiActionPlacement>((AiActionPlacement)value)
    );

    /// <summary>
    /// A single instance is reused so that Contains and Remove on the flyout collection can find it
    /// again.
    /// </summary>
    private readonly ActionItem FlyoutActionItem;
    private ButtonInfo? aiButtonInfo;

    public AiTextModificationBehavior()
    {
        FlyoutActionItem = new ActionItem("KI-Bearbeitung", "magic-wand-small", ActionCommand);
    }

    public AiActionPlacement ActionPlacement
    {
        get => (AiActionPlacement)GetValue(ActionPlacementProperty);
        set => SetValue(ActionPlacementProperty, value);
    }

    private static void OnActionPlacementChanged(
        DependencyObject sender,
        DependencyPropertyChangedEventArgs args)
    {
        ((AiTextModificationBehavior)sender).UpdateActionPlacement();
    }

    /// <summary>
    /// Only the read-only flag is checked here, because the enabled state and blank text are
    /// checked by the base class.
    /// </summary>
    protected override bool CanModifyText => !AssociatedObject!.IsReadOnly;
    protected override string GetText() => AssociatedObject!.Text;
    protected override Func<string, bool> CreateApplyTextAction()
    {
        return text =>
        {
            // SetCurrentValue keeps any existing binding on EditValue, and UpdateSource pushes the
            // value immediately instead of waiting for the binding's trigger.
            AssociatedObject!.SetCurrentValue(BaseEdit.EditValueProperty, text);
            AssociatedObject.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
            return true;
        };
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        if (!IsAiEnabled) return;

        SubscribeToComponent();
        UpdateActionPlacement();
    }

    protected override void OnDetaching()
    {
        if (IsAiEnabled)
        {
            UnsubscribeFromComponent();
            RemoveActionItem();
        }

        base.OnDetaching();
    }

    private void UpdateActionPlacement()
    {
        // This is also called from the property-changed callback, which can fire before attach or
        // after detach.
        if (AssociatedObject == null || !IsAiEnabled)
            return;

        RemoveActionItem();
        if (ActionPlacement == AiActionPlacement.Flyout)
        {
            AddFlyoutActionItem();
            return;
        }

        // The button is created once and reused. IsLeft is reassigned on each update, so any
        // non-Flyout placement other than ButtonLeft moves the same button to the right.
        aiButtonInfo ??= new ButtonInfo
        {
            GlyphKind = GlyphKind.User,
            ButtonKind = ButtonKind.Simple,
            ToolTip = "KI-Bearbeitung",
            Command = ActionCommand,
            Content = new Icon
            {
                Source = "magic-wand-small",
                Margin = new Thickness(2),
                Width = 16,
                Height = 16
            }
        };
        aiButtonInfo.IsLeft = ActionPlacement == AiActionPlacement.ButtonLeft;
        AssociatedObject.Buttons.Add(aiButtonInfo);
    }

    private void RemoveActionItem()
    {
        RemoveFlyoutActionItem();
        if (aiButtonInfo != null)
            AssociatedObject!.Buttons.Remove(aiButtonInfo);
    }

    private void AddFlyoutActionItem()
    {
        var flyoutItems = AssociatedObject!.FlyoutItemsSource;
        // A null flyout collection means no entry is added, and Contains guards against adding a
        // duplicate.
        if (flyoutItems != null && !flyoutItems.Contains(FlyoutActionItem))
            flyoutItems.Add(FlyoutActionItem);
    }

    private void RemoveFlyoutActionItem()
    {
        var flyoutItems = AssociatedObject!.FlyoutItemsSource;
        if (flyoutItems != null && flyoutItems.Contains(FlyoutActionItem))
            flyoutItems.Remove(FlyoutActionItem);
    }

    private void ContextMenuOpeningHandler(object sender, ContextMenuEventArgs e)
    {
        // GetDefaultContextMenu can return null, in which case ApplyMenuCustomization removes
        // earlier additions and adds nothing.
        var defaultMenu = GetDefaultContextMenu((TextBox)sender);
        ApplyMenuCustomization(defaultMenu);
    }

    public void SubscribeToComponent()
    {
        AssociatedObject!.Loaded += OnComponentLoaded;
        AssociatedObject.Unloaded += OnComponentUnloaded;

        // An already loaded control gets the handler immediately because Loaded will not fire
        // again until it reloads.
        if (AssociatedObject.IsLoaded)
            OnComponentLoaded(AssociatedObject.EditCore,
                new RoutedEventArgs(FrameworkElement.LoadedEvent));
    }

    public void UnsubscribeFromComponent()
    {
        AssociatedObject!.Loaded -= OnComponentLoaded;
        AssociatedObject.Unloaded -= OnComponentUnloaded;
        OnComponentUnloaded(AssociatedObject.EditCore,
            new RoutedEventArgs(FrameworkElement.UnloadedEvent));
    }

    private void OnComponentLoaded(object sender, RoutedEventArgs e)
    {
        var editCore = AssociatedObject!.EditCore as TextBox;
        var handler = new ContextMenuEventHandler(ContextMenuOpeningHandler);
        // Passing true for handledEventsToo makes the handler run even when the TextBox has
        // already marked the event handled.
        editCore?.AddHandler(FrameworkElement.ContextMenuOpeningEvent, handler, true);
    }

    private void OnComponentUnloaded(object sender, RoutedEventArgs e)
    {
        var editCore = AssociatedObject!.EditCore as TextBox;
        // A new delegate for the same instance method compares equal, so RemoveHandler removes the
        // one added on load.
        var handler = new ContextMenuEventHandler(ContextMenuOpeningHandler);
        editCore?.RemoveHandler(FrameworkElement.ContextMenuOpeningEvent, handler);
    }

    /// <summary>
    /// Reads the non-public Child property of each PopupRoot through reflection and keeps open
    /// menus whose first MenuItem targets this TextBox. SingleOrDefault throws if more than one
    /// menu matches.
    /// </summary>
    private static ContextMenu? GetDefaultContextMenu(TextBox textBox)
    {
        return
        (
            from source in PresentationSource.CurrentSources.Cast<HwndSource>()
            let root = source.RootVisual
            where root.GetType().Name == "PopupRoot"
            select root.GetType().GetProperty("Child", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(root) as
                ContextMenu
            into menu
            where menu != null
            where menu.IsOpen
            where (menu.Items.OfType<MenuItem>().FirstOrDefault()?.CommandTarget as TextBox) == textBox
            select menu
        ).SingleOrDefault();
    }
}
