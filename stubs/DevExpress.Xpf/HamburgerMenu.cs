// Stand-in for DevExpress.Xpf's side menu (DevExpress.Xpf.WindowsUI.HamburgerMenu), not served here: its items in a list on the
// left (picking one sets SelectedItem), its Content (the page's frame, a logical child taking the menu's DataContext) beside it;
// a selected item naming a view (by type or name) is shown in the NavigationTarget frame, unless the frame shows it already
// (the view model navigated).
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;

namespace DevExpress.Xpf.WindowsUI
{
    public partial class HamburgerMenu
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(HamburgerMenu),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((HamburgerMenu)d).SelectionChanged(e.OldValue)));
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }
        protected virtual void OnSelectedItemChanged(object oldValue) { }

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(HamburgerMenu),
            new FrameworkPropertyMetadata(null, (d, e) => ((HamburgerMenu)d).ContentChanged(e.OldValue, e.NewValue)));
        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public static readonly DependencyProperty NavigationTargetProperty = DependencyProperty.Register(nameof(NavigationTarget), typeof(object), typeof(HamburgerMenu));
        public object NavigationTarget
        {
            get => GetValue(NavigationTargetProperty);
            set => SetValue(NavigationTargetProperty, value);
        }

        // the plain layout, shared by all menus: the items list docked left, the content filling the rest
        static readonly ControlTemplate DefaultTemplate = CreateTemplate();

        FrameNavigationService navigator;

        public HamburgerMenu()
        {
            Template = DefaultTemplate;
            // a selection made before the page was shown (or its frame was found) is shown now; a frame showing a view keeps it
            Loaded += (_, _) =>
            {
                if (NavigationTarget is NavigationFrame { Content: null })
                    NavigateToSelection();
            };
        }

        static ControlTemplate CreateTemplate()
        {
            var itemStyle = new Style(typeof(ListBoxItem));
            // the items' own Visibility shows or hides them (004's menu items)
            itemStyle.Setters.Add(new Setter(VisibilityProperty, new Binding("Visibility")));
            var list = new FrameworkElementFactory(typeof(ListBox));
            list.SetValue(DockPanel.DockProperty, Dock.Left);
            list.SetValue(Selector.IsSynchronizedWithCurrentItemProperty, false);
            list.SetValue(ItemsControl.DisplayMemberPathProperty, "Content");
            list.SetValue(ItemsControl.ItemContainerStyleProperty, itemStyle);
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(Items)) { RelativeSource = RelativeSource.TemplatedParent });
            // the list follows SelectedItem; only a pick in the list sets it (an item the list lacks leaves the menu's choice)
            list.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.OneWay });
            list.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((sender, e) =>
            {
                var picker = (ListBox)sender;
                if (e.AddedItems.Count > 0 && picker.TemplatedParent is HamburgerMenu menu && !Equals(menu.SelectedItem, picker.SelectedItem))
                    menu.SelectedItem = picker.SelectedItem;
            }));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { RelativeSource = RelativeSource.TemplatedParent });
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(list);
            panel.AppendChild(content);
            var template = new ControlTemplate(typeof(HamburgerMenu)) { VisualTree = panel };
            template.Seal();
            return template;
        }

        void ContentChanged(object oldContent, object newContent)
        {
            RemoveLogicalChild(oldContent);
            AddLogicalChild(newContent);
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new ArrayList();
                for (IEnumerator items = base.LogicalChildren; items != null && items.MoveNext();)
                    children.Add(items.Current);
                if (Content != null)
                    children.Add(Content);
                return children.GetEnumerator();
            }
        }

        void SelectionChanged(object oldValue)
        {
            OnSelectedItemChanged(oldValue);
            // once the new selection has reached the page's view model: where that navigated the frame, the menu does not
            var shown = (NavigationTarget as NavigationFrame)?.Shown;
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if ((NavigationTarget as NavigationFrame)?.Shown == shown)
                    NavigateToSelection();
            }));
        }

        // shows the selected item's view (its type, else its name as FrameNavigationService.FindView finds it), with the item's
        // parameter, in the NavigationTarget frame, unless the frame shows just that already (the page's view model navigated on
        // the selection before the menu heard of it)
        void NavigateToSelection()
        {
            if (SelectedItem is not IHamburgerMenuItem item || (item.NavigationTarget?.FullName ?? item.NavigationTargetName) is not { } target
                || NavigationTarget is not NavigationFrame frame)
                return;
            object parameter = item.NavigationTargetParameter;
            if (frame.Content != null && frame.Shown?.Content == frame.Content && Equals(frame.Shown.Parameter, parameter)
                && frame.Content.GetType() == FrameNavigationService.FindView(target, DataContext))
                return;
            (navigator ??= new FrameNavigationService()).Frame = frame;
            navigator.Navigate(target, null, parameter, DataContext, true);
        }
    }

    // what a menu item names to be shown in the menu's frame: the view's type or name and what the view is handed (004's
    // NavigationItem); other items name none
    public partial interface IHamburgerMenuItem
    {
        System.Type NavigationTarget => null;
        string NavigationTargetName => null;
        object NavigationTargetParameter => null;
    }

    public partial class NavigationFrame
    {
        // the last navigation (view shown and its parameter), told to the Navigated handlers
        internal Navigation.NavigationEventArgs Shown { get; private set; }

        internal void OnNavigated(Navigation.NavigationEventArgs e)
        {
            Shown = e;
            Navigated?.Invoke(this, e);
        }
    }
}
