/*
 * A toggle button that can be paired through SecondButton so that the two hold opposite states.
 * SetCheck sets both states and raises PropertyChanged for IsChecked on each. A left press is
 * taken before the base toggle: the partner gets this button's old state, this one inverts, and
 * the event is marked handled. Press-driven changes raise no PropertyChanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Window = System.Windows.Window;

namespace Priletra.life.Aw

{

   

    public class ToggleTwoButtons : ToggleButton, INotifyPropertyChanged
    {
        public ToggleTwoButtons()
        {
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(pmd);
        }

        public ToggleTwoButtons SecondButton
        {
            get { return (ToggleTwoButtons)GetValue(SecondButtonProperty); }
            set { SetValue(SecondButtonProperty, value); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The default is null. An unpaired button still toggles itself on press.
        /// </summary>
        public static readonly DependencyProperty SecondButtonProperty =
            DependencyProperty.Register("SecondButton", typeof(ToggleTwoButtons),
              typeof(ToggleTwoButtons), new FrameworkPropertyMetadata(null));


        public void SetCheck(bool check)
        {

            IsChecked = check;
            if (this.SecondButton != null)
            {
                SecondButton.IsChecked = !check;
                SecondButton.CheckChange();
            }
            CheckChange();
        }
        void CheckChange()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        }
        void pmd(object sender, MouseEventArgs e)
        {
            if (this.SecondButton != null)
            {
                // Example: this button is unchecked and its partner checked. The partner gets
                // false, then this button becomes true.
                SecondButton.IsChecked = IsChecked;
            }

            // A null state counts as unchecked and becomes checked.
            IsChecked = !(IsChecked == true);
            // Marking the event handled keeps ToggleButton from toggling a second time.
            e.Handled = true;

        }
    }

   
}
