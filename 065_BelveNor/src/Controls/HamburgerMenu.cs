/*
 * Extends the DevExpress hamburger menu with a two-way bindable enum, SelectedArt, that is kept in
 * step with the selected item, and replaces the control's content with a layout built in code.
 * Selecting an item writes its Art to SelectedArt, and setting SelectedArt selects the first item
 * whose Art equals it. A guard stops the two updates from re-triggering each other. The layout is
 * a 2x2 grid whose DataContext is the selected item, so every path-only binding in the header and
 * view area reads properties of that item, not of the menu.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BelveNor.Controls
{
    public class HamburgerMenu : DevExpress.Xpf.WindowsUI.HamburgerMenu
    {
        ///<summary>Der Enum-Wert, der gerade anstelle des Contents angezeigt Aufgezeigen wird</summary>
        public Enum SelectedArt
        {
            get => (Enum)GetValue(SelectedArtProperty);
            set => SetValue(SelectedArtProperty, value);
        }

        ///<summary>DependencyProperty für <see cref="SelectedArt"/>.</summary>
        public static readonly DependencyProperty SelectedArtProperty = DependencyProperty.Register("SelectedArt", typeof(Enum), typeof(HamburgerMenu), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ArtChanged));
        /// <summary>
        /// Looks for the first HamburgerMenuItem in Items whose Art equals the new value; when none
        /// matches, art is null and the selection is cleared. The check below skips the assignment
        /// when that item is already selected, which ends the round trip started by
        /// OnSelectedItemChanged writing SelectedArt.
        /// </summary>
        private static void ArtChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var art = ((HamburgerMenu)d).Items.OfType<HamburgerMenuItem>().FirstOrDefault(i => i.Art.Equals(e.NewValue));
            if(((HamburgerMenu)d).SelectedItem == null || !((HamburgerMenu)d).SelectedItem.Equals(art))
                ((HamburgerMenu)d).SelectedItem = art;
        }
        public HamburgerMenu() : base()
        {
            // Column 0 sizes to the header icon and column 1 takes the remaining width; row 0
            // holds the header and row 1 the scrollable view area.
            Grid headerContent = new Grid()
            {
                ColumnDefinitions = { new ColumnDefinition() { Width = GridLength.Auto }, new ColumnDefinition() { Width = new(1, GridUnitType.Star) } },
                RowDefinitions = { new RowDefinition() { Height = GridLength.Auto }, new RowDefinition() { Height = new(1, GridUnitType.Star) } },
            };
            // Binds to this menu's SelectedItem, so the header elements and the scroll viewer
            // below resolve their paths against the selected item; with nothing selected the
            // DataContext is null and those bindings produce no values.
            headerContent.SetBinding(FrameworkElement.DataContextProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.OneWay, FallbackValue = null });
            TextBlock headerText = new()
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                TextTrimming = TextTrimming.CharacterEllipsis,
            };
            headerText.SetBinding(TextBlock.MarginProperty, new Binding("HeaderTextPadding"));
            headerText.SetBinding(TextBlock.ForegroundProperty, new Binding("HeaderTextBrush"));
            headerText.SetBinding(TextBlock.FontSizeProperty, new Binding("HeaderTextFontSize"));
            headerText.SetBinding(TextBlock.TextProperty, new Binding("ActualHeaderText"));
            Grid.SetRow(headerText, 0);
            Grid.SetColumn(headerText, 1);
            headerContent.Children.Add(headerText);

            ContentPresenter headerIcon = new();
            headerIcon.SetBinding(ContentPresenter.ContentTemplateProperty, new Binding("HeaderLeftTemplate"));
            headerIcon.SetBinding(ContentPresenter.ContentProperty, new Binding("HeaderLeftContent"));
            headerIcon.SetBinding(ContentPresenter.MarginProperty, new Binding("HeaderLeftContentPadding"));
            Grid.SetRow(headerIcon, 0);
            Grid.SetColumn(headerIcon, 0);
            headerContent.Children.Add(headerIcon);

            ScrollViewer contentScroll = new();
            contentScroll.SetBinding(ScrollViewer.HorizontalScrollBarVisibilityProperty, new Binding("HorizontalScrollBarVisibility"));
            contentScroll.SetBinding(ScrollViewer.VerticalScrollBarVisibilityProperty, new Binding("VerticalScrollBarVisibility"));
            Grid.SetRow(contentScroll, 1);
            Grid.SetColumn(contentScroll, 0);
            Grid.SetColumnSpan(contentScroll, 2);
            headerContent.Children.Add(contentScroll);

            Grid content = new Grid();
            // itemContent shows the selected item's ActualViewContent through that item's
            // ViewTemplate and ViewPadding.
            content.SetBinding(FrameworkElement.DataContextProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.OneWay, FallbackValue = null });
            contentScroll.Content = content;

            ContentPresenter itemContent = new();
            itemContent.SetBinding(ContentPresenter.ContentTemplateProperty, new Binding("ViewTemplate"));
            itemContent.SetBinding(ContentPresenter.ContentProperty, new Binding("ActualViewContent"));
            itemContent.SetBinding(ContentPresenter.MarginProperty, new Binding("ViewPadding"));
            content.Children.Add(itemContent);

            this.Content = headerContent;
        }

        /// <inheritdoc/>
        protected override void OnSelectedItemChanged(object oldValue)
        {
            base.OnSelectedItemChanged(oldValue);
            // Only HamburgerMenuItem selections update SelectedArt; any other selection, including
            // null, leaves the last value in place.
            if (SelectedItem is HamburgerMenuItem hmi) SelectedArt = hmi.Art;
        }
    }
}
