/*
 * Declares a HeaderedContentControl whose look comes from its default style. It registers five
 * dependency properties that only store values: expansion state, a header icon template and its
 * visibility, header text and a header brush. The static constructor points the default style key
 * at this type. The code itself reacts to none of these values; any template bound to them decides
 * what they do.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace seltania.controlsWPF
{
    public class Expander : HeaderedContentControl
    {
        /// <summary>
        /// Reads true until something sets it, with no change callback attached.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(
                "IsExpanded",
                typeof(bool), 
                typeof(Expander), 
                new PropertyMetadata(true));

        /// <summary>
        /// Null by default, with no change callback or coercion, so any DataTemplate or null is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty ExpanderIconProperty =
            DependencyProperty.Register(
                "ExpanderIcon",
                typeof(DataTemplate),
                typeof(Expander),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to Visible, so the icon visibility needs no setting unless it should be hidden.
        /// </summary>
        public static readonly DependencyProperty ExpanderIconVisibilityProperty =
            DependencyProperty.Register(
                "ExpanderIconVisibility",
                typeof(Visibility),
                typeof(Expander),
                new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(
                "HeaderText",
                typeof(string),
                typeof(Expander),
                new PropertyMetadata(null));

        /// <summary>
        /// Registered with plain PropertyMetadata and a null default, so the value is not inherited
        /// from parent elements.
        /// </summary>
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register(
                "HeaderForeground",
                typeof(Brush),
                typeof(Expander),
                new PropertyMetadata(null));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public DataTemplate ExpanderIcon
        {
            get { return (DataTemplate)GetValue(ExpanderIconProperty); }
            set { SetValue(ExpanderIconProperty, value); }
        }

        public Visibility ExpanderIconVisibility
        {
            get { return (Visibility)GetValue(ExpanderIconVisibilityProperty); }
            set { SetValue(ExpanderIconVisibilityProperty, value); }
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        public Brush HeaderForeground
        {
            get { return (Brush)GetValue(HeaderForegroundProperty); }
            set { SetValue(HeaderForegroundProperty, value); }
        }

        static Expander()
        {
            // With this override, WPF looks up a theme style keyed by typeof(Expander) instead of
            // using the HeaderedContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Expander), new FrameworkPropertyMetadata(typeof(Expander)));
        }
    }
}
