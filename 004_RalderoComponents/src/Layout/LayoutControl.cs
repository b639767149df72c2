/*
 * Subclasses the DevExpress layout control and layout group so each gets its own default style,
 * and lets a group carry header text, a header bar name and a list of bar item links. The group
 * copies these three dependency properties into a HeaderContextModel, which is created by
 * whichever change callback runs first. The constructor assigns an empty link collection, so the
 * context exists from construction on. HasHeaderBar on the context tracks whether the current
 * collection holds any items.
 */
using DevExpress.Xpf.LayoutControl;
using System.Windows;
using LL = Raldero.Components.Layout;

namespace Raldero.Components.Layout
{
    public class LayoutControl : DevExpress.Xpf.LayoutControl.LayoutControl
    {
        static LayoutControl()
        {
            // Overriding the default style key makes WPF look up a theme style keyed by this
            // derived type instead of the base control's style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControl), new FrameworkPropertyMetadata(typeof(LL.LayoutControl)));
        }

        public LayoutControl() { }
    }


    public class LayoutGroup : DevExpress.Xpf.LayoutControl.LayoutGroup
    {
        #region Dependency Properties

        public static DependencyProperty HeaderTextProperty;
        public static DependencyProperty HeaderBarNameProperty;
        public static DependencyProperty HeaderBarItemLinksProperty;
        /// <summary>
        /// All three properties default to null and report changes to the static callbacks below.
        /// </summary>
        static LayoutGroup()
        {
            HeaderTextProperty = DependencyProperty.Register(
                nameof(HeaderText),
                typeof(string),
                typeof(LayoutGroup),
                new UIPropertyMetadata(null, OnHeaderTextChanged));


            HeaderBarNameProperty = DependencyProperty.Register(
                nameof(HeaderBarName),
                typeof(string),
                typeof(LayoutGroup),
                new UIPropertyMetadata(null, OnHeaderBarNameChanged));

            HeaderBarItemLinksProperty = DependencyProperty.Register(
                nameof(HeaderBarItemLinks),
                typeof(System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink>),
                typeof(LayoutGroup),
                new UIPropertyMetadata(null, OnHeaderBarItemLinksChanged));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutGroup), new FrameworkPropertyMetadata(typeof(LL.LayoutGroup)));
        }

        #endregion Dependency Properties


        public LayoutGroup()
        {
            // Assigning here fires OnHeaderBarItemLinksChanged, which creates HeaderContext, sets
            // HasHeaderBar to false for the empty list and subscribes to the list's changes.
            HeaderBarItemLinks = new System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink>();
        }


        /// <summary>
        /// Reads the current HeaderBarItemLinks rather than the sender; adding the first link sets
        /// HasHeaderBar to true, and removing the last sets it back to false.
        /// </summary>
        private void OnHeaderBarItemLinksCollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            HeaderContext.HasHeaderBar = HeaderBarItemLinks.Count > 0;
        }

        public HeaderContextModel HeaderContext { get; set; }

        private static void OnHeaderTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutGroup control = (LayoutGroup)d;

            // Each callback makes sure the context exists first, since any of the three properties
            // may be set before the others.
            control.CreateHeaderContext();

            control.HeaderContext.HeaderText = (string)e.NewValue;
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        private static void OnHeaderBarNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutGroup control = (LayoutGroup)d;

            control.CreateHeaderContext();

            control.HeaderContext.HeaderBarName = (string)e.NewValue;
        }

        public string HeaderBarName
        {
            get => (string)GetValue(HeaderBarNameProperty);
            set => SetValue(HeaderBarNameProperty, value);
        }

        private static void OnHeaderBarItemLinksChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutGroup control = (LayoutGroup)d;

            control.CreateHeaderContext();

            // Unsubscribing the replaced collection stops its later edits from changing
            // HasHeaderBar once it is no longer in use.
            if (e.OldValue is System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink> oldLinks)
            {
                oldLinks.CollectionChanged -= control.OnHeaderBarItemLinksCollectionChanged;
            }

            var links = (System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink>)e.NewValue;
            control.HeaderContext.HeaderBarItemLinks = links;
            // HasHeaderBar is recomputed when a collection is assigned and whenever this
            // collection raises CollectionChanged.
            control.HeaderContext.HasHeaderBar = links != null && links.Count > 0;
            if (links != null)
            {
                links.CollectionChanged += control.OnHeaderBarItemLinksCollectionChanged;
            }
        }

        /// <summary>
        /// Creates the context only once, so values written by earlier callbacks are kept.
        /// </summary>
        private void CreateHeaderContext()
        {
            if (HeaderContext == null)
            {
                HeaderContext = new HeaderContextModel();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink> HeaderBarItemLinks
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink>)GetValue(HeaderBarItemLinksProperty); }
            set { SetValue(HeaderBarItemLinksProperty, value); }
        }
    }
}
