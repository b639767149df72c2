/*
 * Acts as an expandable hamburger menu entry that holds its own nested menu items, built from
 * ItemsSource. Each ItemsSource change rebuilds the wrapped collection around the current Owner,
 * so Owner should be assigned first. The templated button and item clicks both toggle IsExpanded.
 * Selection flows through the SelectedItem property: its change callback clears the old item's
 * container and marks the new one through the collection's item-to-container lookup. Items stays
 * null until ItemsSource is first changed, so the lookup members need a source to have been set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Internal;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.Native;

namespace Raldero.Components.HamburgerMenu.Items
{
    using Raldero.Components.HamburgerMenu.Collections;
    using HamburgerMenu = DevExpress.Xpf.WindowsUI.HamburgerMenu;
    using IHamburgerMenuItem = DevExpress.Xpf.WindowsUI.IHamburgerMenuItem;

    /// <summary>
    /// Expander sub menu
    /// </summary>
    public class HamburgerExpanderSubMenu : ContentControl, IHamburgerMenuItem, ISupportOwner<HamburgerMenu>, IGlyphElement, ISupportStandaloneSelection
    {
        /// <summary>
        /// The control template must supply an element with this name of type
        /// HamburgerSubMenuButton, because AfterApplyTemplate casts it directly and subscribes to
        /// its Click.
        /// </summary>
        const string PART_Button = "PART_Button";
        HamburgerSubMenuButton Button;
        /// <summary>
        /// This field is replaced by a new instance on every ItemsSource change rather than updated
        /// in place.
        /// </summary>
        internal TemplatedCollectionWithOwner<IHamburgerMenuItem, HamburgerMenu> items;

        public static readonly DependencyProperty IsExpandedProperty;
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty GlyphProperty;
        public static readonly DependencyProperty GlyphTemplateProperty;
        public static readonly DependencyProperty GlyphWidthProperty;
        public static readonly DependencyProperty GlyphHeightProperty;
        public static readonly DependencyProperty GlyphStretchProperty;

        static HamburgerExpanderSubMenu()
        {
            // ItemsSource and SelectedItem route their change callbacks to instance handlers with
            // the old value, and SelectedItem binds two-way by default. Glyph sizes default to 22
            // by 22 with Fill stretch.
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<HamburgerExpanderSubMenu>.New().OverrideDefaultStyleKey()
                .Register("IsExpanded", out IsExpandedProperty, false)
                .Register<object>("ItemsSource", out ItemsSourceProperty, null, (d, e) => d.OnItemsSourceChanged(e.OldValue))
                .Register<object>("SelectedItem", out SelectedItemProperty, null, (d, e) => d.OnSelectedItemChanged(e.OldValue),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register<ImageSource>("Glyph", out GlyphProperty, null,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure)
                .Register<DataTemplate>("GlyphTemplate", out GlyphTemplateProperty, null,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure)
                .Register("GlyphWidth", out GlyphWidthProperty, 22d)
                .Register("GlyphHeight", out GlyphHeightProperty, 22d)
                .Register("GlyphStretch", out GlyphStretchProperty, Stretch.Fill);
        }

        public TemplatedCollection<IHamburgerMenuItem> Items { get { return items; } }
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private void OnItemsSourceChanged(object oldValue)
        {
            // The Owner reference is passed at construction, so a later Owner assignment does not
            // reach this collection until ItemsSource changes again. The default container
            // generator wraps an item in a navigation button showing the item's runtime type name;
            // for example, an item of type Foo appears as "Foo".
            items = new TemplatedCollectionWithOwner<IHamburgerMenuItem, HamburgerMenu>(Owner, o =>
            {
                var navButton = new HamburgerMenuNavigationButton { Content = o.GetType().Name };
                return navButton;
            });
            // The source is applied only after construction so the collection already has its
            // owner and generator when it fills.
            items.SetItemsSource(ItemsSource);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AfterApplyTemplate();
        }
        protected void AfterApplyTemplate()
        {
            Button = (HamburgerSubMenuButton)GetTemplateChild(PART_Button);
            // This runs on every template application, so each newly created template button gets
            // its own handler.
            Button.Click += OnExpanderClick;
        }
        private void OnExpanderClick(object sender, RoutedEventArgs e)
        {
            IsExpanded = !IsExpanded;
        }

        public void SetSelectedItem(object item) { }
        public void UpdateSelection(ISelectable item, bool? isSelected) { }
        /// <summary>
        /// Any child item click toggles expansion, the same as the expander button, whichever item
        /// was clicked.
        /// </summary>
        public void OnItemClick(ISelectable item)
        {
            IsExpanded = !IsExpanded;
        }
        public void OnItemDoubleClick(ISelectable item) { }

        #region ISupportOwner
        public HamburgerMenu Owner { set; get; }
        #endregion

        #region IGlyphElement
        [System.ComponentModel.TypeConverter(typeof(DevExpress.Xpf.Core.Internal.SvgImageSourceConverter))]
        public ImageSource Glyph
        {
            get { return (ImageSource)GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }
        public DataTemplate GlyphTemplate
        {
            get { return (DataTemplate)GetValue(GlyphTemplateProperty); }
            set { SetValue(GlyphTemplateProperty, value); }
        }
        public double GlyphWidth
        {
            get { return (double)GetValue(GlyphWidthProperty); }
            set { SetValue(GlyphWidthProperty, value); }
        }
        public double GlyphHeight
        {
            get { return (double)GetValue(GlyphHeightProperty); }
            set { SetValue(GlyphHeightProperty, value); }
        }
        public Stretch GlyphStretch
        {
            get { return (Stretch)GetValue(GlyphStretchProperty); }
            set { SetValue(GlyphStretchProperty, value); }
        }
        #endregion

        public UIElement Visual { get { return this; } }
        public HamburgerItemCompactModeVisibility CompactModeVisibility { get { return HamburgerItemCompactModeVisibility.Visible; } }

        public HamburgerMenuItemPlacement Placement { get { return HamburgerMenuItemPlacement.Top; } }
        /// <summary>
        /// A container that is not an IHamburgerMenuItem is passed on as null by the cast.
        /// </summary>
        public object ItemFromContainer(object container)
        {
            return Items.ItemFromContainer(container as IHamburgerMenuItem);
        }
        public object ContainerFromItem(object item)
        {
            return Items.ContainerFromItem(item);
        }

        #region ISupportStandaloneSelection
        public bool IsStandaloneSelectionItemMode { get { return false; } }
        /// <summary>
        /// Only children that implement ISelectable take part in selection; other items are
        /// filtered out.
        /// </summary>
        public IEnumerable<ISelectable> SelectableItems { get { return Items.OfType<ISelectable>(); } }
        readonly DevExpress.Xpf.Core.Locker selectionLocker = new DevExpress.Xpf.Core.Locker();

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        /// <summary>
        /// The old container is cleared before the new one is marked, all while the locker is held.
        /// For example, moving from A to B sets A's container to unselected, then B's to selected.
        /// A null old value or a container that is not ISelectable is skipped, because Do runs only
        /// on a non-null result.
        /// </summary>
        protected virtual void OnSelectedItemChanged(object oldValue)
        {
            selectionLocker.Lock();
            (Items.ContainerFromItem(oldValue) as ISelectable).Do(x => x.IsSelected = false);
            UpdateSelectedItemCore();
            selectionLocker.Unlock();
        }
        void UpdateSelectedItemCore()
        {
            selectionLocker.Lock();
            // A SelectedItem that has no container in Items gives null, so nothing gets marked.
            var container = Items.ContainerFromItem(SelectedItem);
            ((container as ISelectable)).Do(x => x.IsSelected = true);
            selectionLocker.Unlock();
        }
        #endregion
    }
}
