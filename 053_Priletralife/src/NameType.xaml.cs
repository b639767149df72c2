/*
 * Name editor that raises FocusChanged whenever either of its two combo boxes or two text boxes
 * loses focus. It also fills an unset gender on a PersonenBase DataContext from the salutation
 * chosen in the first combo. Two bindable flags, IsVornameNullable and IsNachnameNullable, default
 * to true.
 */
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für NameType_Big.xaml
    /// </summary>
    public partial class NameTypBig : UserControl
    {

        public static readonly DependencyProperty IsVornameNullableProperty = DependencyProperty.Register("IsVornameNullable", typeof(bool), typeof(NameTypBig), new PropertyMetadata(true));
        public static readonly DependencyProperty IsNachnameNullableProperty = DependencyProperty.Register("IsNachnameNullable", typeof(bool), typeof(NameTypBig), new PropertyMetadata(true));

        /// <summary>
        /// The handler signature matches RoutedEventHandler, so the original focus event arguments
        /// are passed on unchanged.
        /// </summary>
        public delegate void FocusChangedEventHandler(object sender, RoutedEventArgs e);
        public event FocusChangedEventHandler FocusChanged;

        public NameTypBig()
        {
            this.InitializeComponent();
            // Handlers are attached after InitializeComponent, because the named controls exist
            // only from then on.
            this.radComboBox1.LostFocus += this.radComboBox1_LostFocus;
            this.radComboBox2.LostFocus += this.radComboBox2_LostFocus;
            this.textBox1.LostFocus += this.textBox1_LostFocus;
            this.textBox2.LostFocus += this.textBox2_LostFocus;
        }

        private void radComboBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBoxEdit? t = (ComboBoxEdit)sender;
            if (this.DataContext is PersonenBase Entry)
            {
                // A gender that is already set is never overwritten by the salutation.
                if (!Entry.Geschlecht.HasValue)
                {
                    // "Herr" maps to 0 and "Frau" to 1. Any other value, or no value, leaves the
                    // gender unset.
                    if (t.EditValue != null && t.EditValue.ToString() == "Herr")
                        Entry.Geschlecht = 0;

                    else if (t.EditValue != null && t.EditValue.ToString() == "Frau")
                        Entry.Geschlecht = 1;
                }
            }
            // FocusChanged is raised even when the DataContext is not a PersonenBase.
            FocusChanged?.Invoke(this, e);
        }

        private void radComboBox2_LostFocus(object sender, RoutedEventArgs e)
        {
            FocusChanged?.Invoke(this, e);
        }

        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            FocusChanged?.Invoke(this, e);
        }

        private void textBox2_LostFocus(object sender, RoutedEventArgs e)
        {
            FocusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// CLR wrapper over the dependency property, so XAML bindings and code read the same value.
        /// </summary>
        public bool IsVornameNullable
        {
            get { return (bool)GetValue(IsVornameNullableProperty); }
            set { SetValue(IsVornameNullableProperty, value); }
        }

        public bool IsNachnameNullable
        {
            get { return (bool)GetValue(IsNachnameNullableProperty); }
            set { SetValue(IsNachnameNullableProperty, value); }
        }
    }
}
