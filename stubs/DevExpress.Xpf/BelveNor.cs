// Stand-in for DevExpress.Xpf, not served here: the types and members that the BelveNor parts (055, 064-072, 075) use.
// Plain and compile-only: properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Controls
{
    // The wizard shows its selected page above Back, Next, Finish and Cancel buttons (enabled by the Allow*
    // properties). Next raises Next and, unless a handler cancels it, steps to the following page; Back steps
    // to the page before; Finish and Cancel raise their events. It starts on its first page.
    public partial class Wizard : System.Windows.Controls.Primitives.Selector
    {
        public static readonly System.Windows.DependencyProperty AllowBackProperty = System.Windows.DependencyProperty.Register(nameof(AllowBack), typeof(bool), typeof(Wizard), new System.Windows.PropertyMetadata(true));
        public bool AllowBack { get => (bool)GetValue(AllowBackProperty); set => SetValue(AllowBackProperty, value); }
        public static readonly System.Windows.DependencyProperty AllowNextProperty = System.Windows.DependencyProperty.Register(nameof(AllowNext), typeof(bool), typeof(Wizard), new System.Windows.PropertyMetadata(true));
        public bool AllowNext { get => (bool)GetValue(AllowNextProperty); set => SetValue(AllowNextProperty, value); }
        public static readonly System.Windows.DependencyProperty AllowFinishProperty = System.Windows.DependencyProperty.Register(nameof(AllowFinish), typeof(bool), typeof(Wizard), new System.Windows.PropertyMetadata(true));
        public bool AllowFinish { get => (bool)GetValue(AllowFinishProperty); set => SetValue(AllowFinishProperty, value); }
        public static readonly System.Windows.DependencyProperty AllowCancelProperty = System.Windows.DependencyProperty.Register(nameof(AllowCancel), typeof(bool), typeof(Wizard), new System.Windows.PropertyMetadata(true));
        public bool AllowCancel { get => (bool)GetValue(AllowCancelProperty); set => SetValue(AllowCancelProperty, value); }
        public event System.ComponentModel.CancelEventHandler Next;
        public event System.ComponentModel.CancelEventHandler Finish;
        public event System.ComponentModel.CancelEventHandler Cancel;

        public Wizard()
        {
            var buttons = new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
            buttons.SetValue(System.Windows.Controls.DockPanel.DockProperty, System.Windows.Controls.Dock.Bottom);
            buttons.SetValue(System.Windows.Controls.StackPanel.OrientationProperty, System.Windows.Controls.Orientation.Horizontal);
            buttons.SetValue(HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Right);
            foreach (var (text, allow) in new[] { ("Zurück", AllowBackProperty), ("Weiter", AllowNextProperty), ("Fertigstellen", AllowFinishProperty), ("Abbrechen", AllowCancelProperty) })
            {
                var button = new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.Button));
                button.SetValue(System.Windows.Controls.ContentControl.ContentProperty, text);
                button.SetValue(TagProperty, allow);
                button.SetValue(IsEnabledProperty, new System.Windows.TemplateBindingExtension(allow));
                buttons.AppendChild(button);
            }
            var page = new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.ContentPresenter));
            page.SetValue(System.Windows.Controls.ContentPresenter.ContentProperty, new System.Windows.TemplateBindingExtension(SelectedItemProperty));
            var root = new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.DockPanel));
            root.AppendChild(buttons);
            root.AppendChild(page);
            Template = new System.Windows.Controls.ControlTemplate(typeof(Wizard)) { VisualTree = root };
            AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(OnButtonClick));
        }

        private void OnButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((e.OriginalSource as System.Windows.FrameworkElement)?.Tag is not System.Windows.DependencyProperty allow || (e.OriginalSource as System.Windows.FrameworkElement)?.TemplatedParent != this)
                return;
            e.Handled = true;
            var args = new System.ComponentModel.CancelEventArgs();
            if (allow == AllowBackProperty && SelectedIndex > 0)
                SelectedIndex--;
            else if (allow == AllowNextProperty)
            {
                Next?.Invoke(this, args);
                if (!args.Cancel && SelectedIndex < Items.Count - 1)
                    SelectedIndex++;
            }
            else if (allow == AllowFinishProperty)
                Finish?.Invoke(this, args);
            else if (allow == AllowCancelProperty)
                Cancel?.Invoke(this, args);
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (SelectedIndex < 0 && Items.Count > 0)
                SelectedIndex = 0;
        }
    }

    public partial class WizardPage : System.Windows.Controls.ContentControl
    {
        public object NextPage { get; set; }
    }
}

namespace DevExpress.Xpf.Docking
{
    public partial interface IMVVMDockingProperties
    {
        string TargetName { get; set; }
    }

    [System.Windows.Markup.ContentProperty("LayoutRoot")]
    public partial class DockLayoutManager
    {
        public LayoutGroup LayoutRoot { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<AutoHideGroup> AutoHideGroups { get; } = new();
        public bool DisposeOnWindowClosing { get; set; }
        /// <summary>
        /// Nothing in this stub raises these docking events. DevExpress's DockLayoutManager raises
        /// them as the user closes, collapses, restores or docks items.
        /// </summary>
        public event DockItemCancelEventHandler DockItemClosing;
        public event DockOperationStartingEventHandler DockOperationStarting;
        public event DockItemCollapsedEventHandler DockItemCollapsed;
        public event DevExpress.Xpf.Docking.Base.DockItemEventHandler DockItemRestored;
        public event DockItemDockingEventHandler DockItemEndDocking;
    }

    [System.Windows.Markup.ContentProperty("Items")]
    public partial class LayoutGroup
    {
        public System.Windows.Controls.Orientation Orientation { get; set; }
    }

    public enum DockOperation { Dock, Float, Hide, Close, Restore, Move, Reorder, Resize }

    public partial class DockOperationCompletedEventArgs
    {
        public DockOperation DockOperation { get; set; }
    }

    public partial class DockOperationStartingEventArgs : DevExpress.Xpf.Docking.Base.ItemCancelEventArgs
    {
        public DockOperation DockOperation { get; set; }
    }

    public delegate void DockOperationStartingEventHandler(object sender, DockOperationStartingEventArgs e);
    public delegate void DockItemCancelEventHandler(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e);
    public delegate void DockItemExpandedEventHandler(object sender, DockItemExpandedEventArgs e);
    public delegate void DockItemCollapsedEventHandler(object sender, DockItemCollapsedEventArgs e);
    public delegate void DockItemDockingEventHandler(object sender, DockItemDockingEventArgs e);

    public partial class DockItemExpandedEventArgs : DevExpress.Xpf.Docking.Base.ItemEventArgs
    {
    }

    public partial class DockItemCollapsedEventArgs : DevExpress.Xpf.Docking.Base.ItemEventArgs
    {
    }

    public partial class DockItemDockingEventArgs : DevExpress.Xpf.Docking.Base.ItemCancelEventArgs
    {
        public BaseLayoutItem DockTarget { get; set; }
        public DockType DockType { get; set; }
    }

    public partial class AutoHideGroup : LayoutGroup
    {
        public System.Windows.Controls.Dock DockType { get; set; }
    }

    public abstract partial class BaseLayoutItem
    {
        public static readonly System.Windows.DependencyProperty ItemWidthProperty = System.Windows.DependencyProperty.Register("ItemWidth", typeof(System.Windows.GridLength), typeof(BaseLayoutItem));
        public static readonly System.Windows.DependencyProperty ItemHeightProperty = System.Windows.DependencyProperty.Register("ItemHeight", typeof(System.Windows.GridLength), typeof(BaseLayoutItem));
        public static readonly System.Windows.DependencyProperty ShowCloseButtonProperty = System.Windows.DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(BaseLayoutItem));
    }
}

namespace DevExpress.Xpf.Bars
{
    public partial interface IBarItem
    {
    }

    [System.Windows.Markup.ContentProperty("Items")]
    public partial class ToolBarControl : System.Windows.Controls.Control
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new();
    }

    public partial class BarStaticItem : BarItem
    {
    }

    public partial class BarEditItem : BarItem
    {
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
        public static readonly System.Windows.DependencyProperty EditValueProperty = System.Windows.DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BarEditItem), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        /// <summary>
        /// Nothing in this stub raises EditValueChanged, because EditValueProperty is registered
        /// without a change callback. DevExpress raises it whenever the edit value changes.
        /// </summary>
        public event System.Windows.RoutedEventHandler EditValueChanged;
    }

    public partial class BarSplitButtonItem : BarButtonItem
    {
        public IPopupControl PopupControl { get; set; }
    }

    [System.Windows.Markup.ContentProperty("Content")]
    public partial class PopupControlContainer : System.Windows.FrameworkContentElement, IPopupControl
    {
        public System.Windows.UIElement Content { get; set; }
        /// <summary>
        /// ShowPopup has an empty body in this stub, so no popup opens. In DevExpress it shows the
        /// container's content as a popup at the given control.
        /// </summary>
        public void ShowPopup(System.Windows.UIElement control) { }
    }

    public abstract partial class BarItemLinkBase : System.Windows.FrameworkContentElement
    {
    }

    public partial class LightweightBarItemLinkControl : System.Windows.Controls.Control
    {
    }

    public partial class BarItemLinkControlToolTip : System.Windows.Controls.ToolTip
    {
    }

    public partial class BarItem : IBarItem
    {
        public static readonly System.Windows.DependencyProperty ContentProperty = System.Windows.DependencyProperty.Register("Content", typeof(object), typeof(BarItem));
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public enum BackstageItemPlacement { Top, Bottom }

    public partial class BackstageItemBase : System.Windows.Controls.ContentControl
    {
        public BackstageItemPlacement Placement { get; set; }
    }

    public partial class BackstageTabItem : BackstageItemBase
    {
        public object ControlPane { get; set; }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public partial class ItemCancelEventArgs : ItemEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void DockItemEventHandler(object sender, ItemEventArgs e);
}

namespace DevExpress.Xpf.Ribbon
{
    public partial class RibbonStatusBarControl : System.Windows.Controls.Control
    {
        // the bar items of the left and right side, taken from a list (064's MainWindowView)
        public static readonly System.Windows.DependencyProperty LeftItemLinksSourceProperty = System.Windows.DependencyProperty.Register("LeftItemLinksSource", typeof(object), typeof(RibbonStatusBarControl));
        public object LeftItemLinksSource { get => GetValue(LeftItemLinksSourceProperty); set => SetValue(LeftItemLinksSourceProperty, value); }
        public static readonly System.Windows.DependencyProperty RightItemLinksSourceProperty = System.Windows.DependencyProperty.Register("RightItemLinksSource", typeof(object), typeof(RibbonStatusBarControl));
        public object RightItemLinksSource { get => GetValue(RightItemLinksSourceProperty); set => SetValue(RightItemLinksSourceProperty, value); }
    }

    public partial class RibbonControl
    {
        // picks the template of each element of CategoriesSource (064's RibbonCategoryTemplateSelector)
        public System.Windows.Controls.DataTemplateSelector CategoryTemplateSelector { get; set; }
    }

    /// <summary>The category of the ribbon's pages that belong to no named category.</summary>
    public partial class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class ProcessNewValueEventArgs : System.Windows.RoutedEventArgs
    {
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ProcessNewValueEventHandler(System.Windows.DependencyObject sender, ProcessNewValueEventArgs e);

    public partial class ComboBoxEdit
    {
        /// <summary>
        /// Nothing in this stub raises ProcessNewValue. DevExpress raises it when the user enters
        /// text that matches no item, so that a handler can accept the value and set Handled.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue;
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public partial class ComboBoxEditSettings
    {
        public bool? IsTextEditable { get; set; }
    }
}
