/*
 * Extends TabControl so that hidden tabs are not left selected and the selection is refilled
 * whenever it becomes empty. On Loaded, and whenever a selection change adds nothing,
 * SelectFirstItem picks a tab: it restores the remembered tab if that tab is still present,
 * otherwise it falls back through a fixed preference order. The SelectionChanged handler moves the
 * selection away from a tab that is not visible and records the resulting tab as LastSelectedItem.
 * When animation is switched on, it then hides the new tab's content and fades and slides it back
 * in.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace seltania.controlsWPF
{
    public class ContentTab : TabControl
    {
        public delegate void EditModeStartedEventHandler(object sender, EditModeEventArgs e);

        /// <summary>
        /// Defaults to 200. A change goes through the static callback to the virtual instance hook,
        /// which is empty here, so a subclass can react to the old and new width.
        /// </summary>
        public static readonly DependencyProperty TabHeaderWidthProperty = DependencyProperty.Register(nameof(TabHeaderWidth), typeof(double), typeof(ContentTab), new UIPropertyMetadata(200.0, OnTabHeaderWidthChanged));

        /// <summary>
        /// The value is a ControlTemplate, not a DataTemplate, and it defaults to null.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(ControlTemplate),
            typeof(ContentTab),
            new PropertyMetadata(null));
        public static readonly DependencyProperty UseSmallTabsProperty = DependencyProperty.Register(
            nameof(UseSmallTabs),
            typeof(bool),
            typeof(ContentTab),
            new PropertyMetadata(false));

        public static readonly DependencyProperty OneTabModeEnabledProperty = DependencyProperty.Register(
            nameof(OneTabModeEnabled),
            typeof(bool),
            typeof(ContentTab),
            new PropertyMetadata(false));

        public static readonly DependencyProperty EditContentMarginEnabledProperty = DependencyProperty.Register(
            nameof(EditContentMarginEnabled),
            typeof(bool),
            typeof(ContentTab),
            new PropertyMetadata(true));
        /// <summary>
        /// Remembered tab that lets the handler move back from a hidden tab and lets
        /// SelectFirstItem restore the selection when the control loads again with nothing
        /// selected.
        /// </summary>
        private ContentTabItem LastSelectedItem;
        private DateTime LastSelectionChange = DateTime.Now;

        public ContentTab()
        {
            // Loaded can fire again when the control re-enters the visual tree; Load then only
            // acts if nothing is selected.
            Loaded += new RoutedEventHandler((s, e) =>
            {
                Load();
            });
            SelectionChanged += ContentTab_SelectionChanged;
        }

        static ContentTab()
        {
            // Makes WPF look up the default style keyed by the ContentTab type instead of using
            // TabControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentTab), new FrameworkPropertyMetadata(typeof(ContentTab)));
        }

        private static void OnTabHeaderWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The metadata is registered on ContentTab, so o should be one; anything else is
            // skipped by the null check.
            ContentTab control = o as ContentTab;
            if (control != null)
            {
                control.OnTabHeaderWidthChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        protected virtual void OnTabHeaderWidthChanged(double oldValue, double newValue)
        {
        }

        public double TabHeaderWidth
        {
            get
            {
                return (double)GetValue(TabHeaderWidthProperty);
            }

            set
            {
                SetValue(TabHeaderWidthProperty, value);
            }
        }

        public ControlTemplate ItemTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(ItemTemplateProperty);
            }

            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }

        public bool UseSmallTabs
        {
            get
            {
                return (bool)GetValue(UseSmallTabsProperty);
            }

            set
            {
                SetValue(UseSmallTabsProperty, value);
            }
        }

        public bool OneTabModeEnabled
        {
            get { return (bool)GetValue(OneTabModeEnabledProperty); }
            set { SetValue(OneTabModeEnabledProperty, value); }
        }

        public bool EditContentMarginEnabled
        {
            get { return (bool)GetValue(EditContentMarginEnabledProperty); }
            set { SetValue(EditContentMarginEnabledProperty, value); }
        }

        /// <summary>
        /// Static, so one switch governs every ContentTab. It defaults to false, so nothing
        /// animates until it is set.
        /// </summary>
        public static bool AnimationIsEnabled { get; set; }
        /// <summary>
        /// Per-instance switch that SelectFirstItem sets around a single programmatic selection so
        /// that selection is not animated.
        /// </summary>
        public bool AnimationTemporaryDisabled { get; set; }

        /// <summary>The selected tab, typed as the ContentTabItem it always is here.</summary>
        public new ContentTabItem SelectedItem { get => base.SelectedItem as ContentTabItem; set => base.SelectedItem = value; }

        public event EditModeStartedEventHandler EditModeStarted;

        /// <summary>
        /// Internal, so only this assembly can raise EditModeStarted. With no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        internal void FireEventEditModeStartet(ContentTabItem TabItem, EditModeEventArgs.Modes editmode)
        {
            EditModeStarted?.Invoke(this, new EditModeEventArgs(TabItem, editmode));
        }

        private void Load()
        {
            SelectFirstItem();
        }

        private void SelectFirstItem()
        {
            // Only fills an empty selection; an existing choice is left alone.
            if (SelectedItem == null)
            {
                // Items.Contains prevents restoring a tab that has since been removed.
                if (LastSelectedItem != null && Items.Contains(LastSelectedItem))
                {
                    // The flag brackets the assignment so the selection change it raises does not
                    // run the slide-in animation for a restored tab.
                    AnimationTemporaryDisabled = true;
                    SelectedItem = LastSelectedItem;
                    AnimationTemporaryDisabled = false;
                }
                else
                {
                    // Fallback order: the first visible tab in edit mode, then the first visible
                    // tab, then the first ContentTabItem even if hidden. Example: with A hidden, B
                    // visible, and C visible and in edit mode, C is chosen; if C is not in edit
                    // mode, B is chosen.
                    SelectedItem = Items.OfType<ContentTabItem>().Where(i => i.IsVisible && i.IsInEditMode).FirstOrDefault();
                    if (SelectedItem == null)
                    {
                        SelectedItem = Items.OfType<ContentTabItem>().Where(i => i.IsVisible).FirstOrDefault();
                    }

                    if (SelectedItem == null)
                    {
                        SelectedItem = Items.OfType<ContentTabItem>().FirstOrDefault();
                    }
                }
            }
        }

        private void ContentTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item is examined.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ContentTabItem)
            {
                // A hidden tab should not stay selected: the previous tab is used if it is still
                // visible, otherwise the first visible item.
                if (!((ContentTabItem)e.AddedItems[0]).IsVisible)
                {
                    if ((LastSelectedItem != null) && LastSelectedItem.IsVisible)
                    {
                        SelectedItem = LastSelectedItem;
                    }
                    else
                    {
                        foreach (var i in Items)
                        {
                            if (((ContentTabItem)i).IsVisible)
                            {
                                // Sets the base property with the raw item. If no item is visible,
                                // the hidden tab stays selected.
                                base.SelectedItem = i;
                                break;
                            }
                        }
                    }
                }

                // Records whatever is selected after any redirect, read back through the typed
                // property.
                LastSelectedItem = SelectedItem;
            }
            else if (e.AddedItems.Count == 0)
            {
                // Nothing added means the selection was cleared, for example when the selected tab
                // was removed, so a replacement is picked the same way as on load.
                SelectFirstItem();
            }

            // The condition and the animated content both come from the item reported as added in
            // the event args.
            if (AnimationIsEnabled && !AnimationTemporaryDisabled && (e.AddedItems.Count > 0) && (e.AddedItems[0] is ContentTabItem))
            {
                var addedItem = e.AddedItems[0] as ContentTabItem;
                if ((addedItem != null) && (addedItem.Content is FrameworkElement))
                {
                    // Only FrameworkElement content is animated, so the cast below is never null.
                    FrameworkElement el = addedItem.Content as FrameworkElement;
                    // Captured before the storyboard runs so the slide ends on the content's own
                    // margin.
                    var Margin = el.Margin;

                    Storyboard sb = new Storyboard();

                    DoubleAnimation AnimationFadeOut = new DoubleAnimation();

                    // With zero duration, opacity drops to 0 at once and the content stays hidden
                    // until the fade-in begins.
                    AnimationFadeOut.Duration = new Duration(TimeSpan.FromSeconds(0.0));

                    DoubleAnimation AnimationFadeIn = new DoubleAnimation();
                    // Timeline: from 0.3 s to 0.8 s the opacity rises to 1, and from 0.3 s to 0.5
                    // s the margin slides back to the saved value.
                    AnimationFadeIn.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                    AnimationFadeIn.BeginTime = TimeSpan.FromSeconds(0.3);

                    ThicknessAnimation MarginAnimation = new ThicknessAnimation();
                    MarginAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
                    MarginAnimation.BeginTime = TimeSpan.FromSeconds(0.3);

                    sb.Children.Add(AnimationFadeOut);
                    sb.Children.Add(AnimationFadeIn);
                    sb.Children.Add(MarginAnimation);

                    Storyboard.SetTarget(AnimationFadeOut, el);
                    Storyboard.SetTargetProperty(AnimationFadeOut, new PropertyPath("Opacity"));

                    Storyboard.SetTarget(AnimationFadeIn, el);
                    Storyboard.SetTargetProperty(AnimationFadeIn, new PropertyPath("Opacity"));

                    Storyboard.SetTarget(MarginAnimation, el);
                    Storyboard.SetTargetProperty(MarginAnimation, new PropertyPath("Margin"));

                    AnimationFadeOut.From = 1.0;
                    AnimationFadeOut.To = 0.0;

                    AnimationFadeIn.From = 0.0;
                    AnimationFadeIn.To = 1.0;

                    // The slide starts from a 25 left inset with 0 on the other sides, replacing
                    // the element's own margin while it runs.
                    MarginAnimation.From = new Thickness(25, 0, 0, 0);
                    MarginAnimation.To = Margin;

                    // A new storyboard is built and started on every animated selection.
                    sb.Begin();
                }
            }
        }
    }
}
