using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Containers
{
    /// <summary>
    /// Control that chooses its ContentTemplate from its own Resources, keyed by the current Value.
    /// If no key matches, it falls back to DefaultTemplate.
    /// </summary>
    public class TemplatedValueControl : Control
    {
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty ContentProperty;
        public static readonly DependencyProperty ContentTemplateProperty;
        public static readonly DependencyProperty DefaultTemplateProperty;

        static TemplatedValueControl()
        {
            ValueProperty = DependencyProperty.Register("Value",
                typeof(object),
                typeof(TemplatedValueControl),
                new PropertyMetadata(null, OnValueChanged));

            // "Forward" content property.
            ContentProperty = DependencyProperty.Register("Content",
                typeof(object),
                typeof(TemplatedValueControl),
                new PropertyMetadata(null));

            // "Forward" content template property.
            ContentTemplateProperty = DependencyProperty.Register("ContentTemplate",
                typeof(DataTemplate),
                typeof(TemplatedValueControl),
                new PropertyMetadata(null));

            // Set default template property.
            DefaultTemplateProperty = DependencyProperty.Register("DefaultTemplate",
                typeof(DataTemplate),
                typeof(TemplatedValueControl),
                new PropertyMetadata(null));

            // The default style is looked up under this type's key, so a theme style for
            // TemplatedValueControl must exist to give it a visual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TemplatedValueControl), new FrameworkPropertyMetadata(typeof(TemplatedValueControl)));
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var thisControl = (TemplatedValueControl)d;

            // The template and Content are only re-evaluated when Value changes. A later change to
            // DataContext or Resources does not refresh them.
            thisControl.EvaluateContentTemplate(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the control's content.
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control's content template.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control's default template, used when a template with a key matching 
        /// the value of the Value property cannot be found in the resources.
        /// </summary>
        public DataTemplate DefaultTemplate
        {
            get { return (DataTemplate)GetValue(DefaultTemplateProperty); }
            set { SetValue(DefaultTemplateProperty, value); }
        }

        /// <summary>
        /// Evaluates which content template to use.
        /// </summary>
        protected virtual void EvaluateContentTemplate(object oldValue, object newValue)
        {
            // Looks only in this control's own Resources dictionary, first by the Value object and
            // then by its string form. For example, an enum value Status.Open matches a key
            // "Open". The integer 3 matches a key "3". A match that is not a DataTemplate counts
            // as no match.
            DataTemplate newTemplate = Value != null
                ? (Resources[Value] ?? Resources[Value.ToString()]) as DataTemplate ?? null
                : null;

            // DefaultTemplate may also be null, which leaves the control with no content template.
            ContentTemplate = newTemplate ?? DefaultTemplate;

            // Content is the DataContext as it is at this moment, not Value. It is cleared when no
            // template is available, so nothing renders without one.
            Content = ContentTemplate == null ? null : DataContext;
        }
    }
}
