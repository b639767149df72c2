/*
 * Exposes a list, its item template and the selected item as dependency properties that callers
 * can bind to. Whenever the inner list asks to bring an item into view, the page selector moves to
 * that list's selected index.
 */
using Ql.Communication.ServerClasses;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.drive
{
    /// <summary>
    /// Interaktionslogik für PagingControl.xaml
    /// </summary>
    public partial class PagingControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// There is no metadata, so the default is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(PagingControl));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(PagingControl));
        /// <summary>
        /// The property binds two-way by default, so a plain binding writes the selection back to
        /// the source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(PagingControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public PagingControl()
        {
            // This builds the XAML tree and assigns the Selectorlist and PageSelector fields that
            // the handler below relies on.
            InitializeComponent();
        }

        /// <summary>
        /// Bindings set the dependency property directly and skip these wrappers, so logic added
        /// here would not run.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private void ListBox_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that value is passed on unchanged.
            PageSelector.MoveToIndex(Selectorlist.SelectedIndex);
        }
    }
}
