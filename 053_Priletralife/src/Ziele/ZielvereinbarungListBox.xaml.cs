/*
 * A ListBox of Zielvereinbarung items. It publishes its item count as a dependency property, and
 * once it finds an enclosing BasePage it copies its own command bindings onto that page. On load,
 * it starts reloading the fields marked ReLoadOnNavigation. Focus events select the row's
 * agreement and save the focused row. A click selects the item horizontally under the mouse, and
 * the selection is scrolled into view, both deferred through the dispatcher.
 */
using System.Linq;
using System;
using Raldero.life.Gebundene;
using Raldero.Diagnostics;
using System.Windows.Threading;
using Priletra.life.data;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

#nullable disable
namespace Priletra.life.Ziele
{
    /// <summary>
    /// Interaction logic for ZielvereinbarungListBox.xaml
    /// </summary>
    public partial class ZielvereinbarungListBox : ListBox
    {
        /// <summary>
        /// ItemsCount starts at 0 and is synced to Items.Count on layout passes, so it can be bound
        /// to.
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty = DependencyProperty.Register(nameof(ItemsCount), typeof(int), typeof(ZielvereinbarungListBox), new PropertyMetadata(0));
        /// <summary>
        /// Each command name is one string with three '|'-separated parts.
        /// </summary>
        public static RoutedCommand AufgabenStatusMenuCommand = new RoutedCommand("Aufgaben_STATUS|Aufgaben Status ändern|ändert den Status einer Aufgabe in diesem Programmbereich", typeof(ZielvereinbarungListBox));
        public static RoutedCommand AufgabenActionMenuCommand = new RoutedCommand("Aufgaben_ADDDEL|Aufgaben hinzufügen/entfernen|fügt einer Zielvereinbarung eine neue Aufgabe hinzu oder entfernt diese", typeof(ZielvereinbarungListBox));
        public static RoutedCommand KompetenzEditCommand = new RoutedCommand("Kompetenz_EDIT|Kompetenz bearbeiten|ermöglicht es die Einschätzung, den Förderbedarf bzw. die zur Kompetenz gehörenden Aufgaben zu bearbeiten.", typeof(ZielvereinbarungListBox));

        public static IMultiValueConverter MaxUniformGridWithConverter { get; set; } = new MaxGridWidthConverter();

        private class MaxGridWidthConverter : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Returns max(first, min(second, third)). A missing or NaN first value means no
                // lower bound, and a missing or NaN second or third value means no upper bound.
                // For example, 100, 300, 250 gives 250, and 400, 300, 250 gives 400, so the first
                // width wins over the limits.
                double width1 = values[0] is double d1 && !double.IsNaN(d1) ? d1 : double.MinValue;
                double width2 = values[1] is double d2 && !double.IsNaN(d2) ? d2 : double.MaxValue;
                double width3 = values[2] is double d3 && !double.IsNaN(d3) ? d3 : double.MaxValue;
                return Math.Max(width1, Math.Min(width2, width3));
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                // The converter is one-way only.
                throw new NotImplementedException();
            }
        }
        public int ItemsCount
        {
            get { return (int)GetValue(ItemsCountProperty); }
            set { SetValue(ItemsCountProperty, value); }
        }

        /// <summary>
        /// Becomes true once the bindings have been copied to a BasePage, so the search runs only
        /// until it succeeds.
        /// </summary>
        private bool CommandsBound;
        public ZielvereinbarungListBox()
        {
            InitializeComponent();
            LayoutUpdated += LayoutUpd;
            Loaded += ZielvereinbarungListBox_Loaded;
            SelectionChanged += ZielvereinbarungListBox_SelectionChanged;
        }

        private void LayoutUpd(object sender, EventArgs e)
        {
            // Assigned only on change, so ordinary layout passes do not set the property again.
            if (ItemsCount != Items.Count)
            {
                ItemsCount = Items.Count;
            }

            if (!CommandsBound)
            {
                var p = Parent;
                // Walks up from the logical parent, preferring the visual parent and falling back
                // to the logical one. It stops at the first BasePage or at the root.
                while (p != null && !(p is BasePage))
                {
                    var p2 = System.Windows.Media.VisualTreeHelper.GetParent(p);
                    if (p2 == null)
                        p = System.Windows.LogicalTreeHelper.GetParent(p);
                    else
                        p = p2;
                }
                // If no BasePage is found, the flag stays false and the next layout pass tries
                // again.
                if (p != null)
                {
                    // A snapshot of the bindings is copied onto the page, and the originals stay
                    // on this control.
                    foreach (var cb in CommandBindings.OfType<CommandBinding>().ToList())
                    {
                        ((BasePage)p).CommandBindings.Add(cb);
                    }
                    this.CommandsBound = true;
                }
            }
        }

        private void RestoreDeleted(object sender, RoutedEventArgs e)
        {
            // Assumes the event came from a ToolbarButton. Only a Zielvereinbarung in its
            // DataContext is changed.
            var b = ((Raldero.Components.Editors.ToolbarButton)e.OriginalSource).DataContext;
            if (b is Zielvereinbarung z)
            {
                z.Geloescht = false;
            }
        }

        /// <summary>
        /// Always reports the command as not executable.
        /// </summary>
        private void AufgabenStatusMenuCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
        }

        private void AufgabenStatusMenuCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void KompetenzEditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        private void KompetenzEditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void AufgabenActionMenuCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
        }

        private void AufgabenActionMenuCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// When nothing is focused, a ZvAufgabenTableRow selects its own agreement, or its parent
        /// row's agreement. Its load is then started without awaiting.
        /// </summary>
        private void Content_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.Focused == null)
            {
                if ((sender as System.Windows.Controls.ContentPresenter).Content is ZvAufgabenTableRow field)
                {
                    SelectedItem = field.ParentRow == null ? field.Zv : field.ParentRow.Zv;
                    field.LoadAsync();
                }
            }
        }
        /// <summary>
        /// The row being edited. It is cleared by Reset and after a save.
        /// </summary>
        ZvRowBase Focused;
        private void Content_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.Focused != null)
            {
                var content = (sender as System.Windows.Controls.ContentPresenter).Content;
                if (content is ZvRowBase z)
                {
                    // Saves when the control losing focus holds the focused row itself or any
                    // ZvErgebnisRow. SaveAsync is not awaited, and Focused is cleared at once.
                    if (content == Focused || content is ZvErgebnisRow)
                    {
                        Focused.SaveAsync(false);
                        Focused = null;
                    }
                }
            }
        }

        public void Reset()
        {
            this.Focused = null;
        }
        private void ZielvereinbarungListBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Both the agreements and their fields are walked in reverse order, so loads start
            // from last to first. None of them is awaited.
            foreach (var zv in this.Items.OfType<Zielvereinbarung>().Reverse())
            {
                foreach (var zvRow in zv.ZielvereinbarungFields.Concat(zv.AfterZielvereinbarungFields).Where(x => x.ReLoadOnNavigation).Reverse()) {
                    zvRow.LoadAsync();
                }
            }
        }

        private void ZielvereinbarungListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deferred to Background priority, so it scrolls after the selection change has been
            // laid out.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { ScrollIntoView(SelectedItem); }));
        }

        private void ItemsPanel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hit-tests on X only. The mouse position is converted into each generated container's
            // coordinates, and the first container whose width spans it wins. Items without a
            // generated container are skipped, and no hit yields null.
            object ToSelect = ItemContainerGenerator.Items.Select(x => ItemContainerGenerator.ContainerFromItem(x)).OfType<ListBoxItem>().Select(x => new
            {
                Point = x.PointFromScreen(this.PointToScreen(e.GetPosition(this))),
                Content = x.Content,
                Width = x.ActualWidth
            })
            .Where(x => x.Point.X >= 0 && x.Point.X <= x.Width)
            .Select(x => x.Content)
            .FirstOrDefault();
            // Applied later at Background priority. When the click lies outside every container,
            // ToSelect is null and the selection is cleared.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
                if (SelectedItem != ToSelect)
                {
                    SelectedItem = ToSelect;
                }
            }));
        }
    }
}
