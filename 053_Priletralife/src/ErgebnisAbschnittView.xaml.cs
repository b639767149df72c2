using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.ai.Desktop.Models;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ErgebnisAbschnittView : UserControl, INavigationAware
    {
        /// <summary>
        /// The view model is created here, before InitializeComponent, so bindings see it from the
        /// start.
        /// </summary>
        public ErgebnisAbschnittView()
        {
            DataContext = new ErgebnisAbschnittViewModel();
            InitializeComponent();
            Unloaded += ErgebnisAbschnittView_Unloaded;
        }

        #region Save-Stuff

        // wird aufgerufen, wenn in einer Seite rein- bzw rausgesprungen wird (INavigationAware)
        public void NavigatedTo(NavigationEventArgs e)
        {
            // Each navigation into the page registers again; the unload handler is the counterpart
            // that removes it.
            if (DataContext != null)
            {
                ((ErgebnisAbschnittViewModel)DataContext).RegisterSaveDataEvent();
            }
        }

        // wird beim Klick auf einen anderen Menupunkt augelöst
        public void NavigatedFrom(NavigationEventArgs e)
        {
        }

        // wird beim klick auf einen Menupunkt ausgelöst
        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        /// <summary>
        /// Unregisters so a view model that is no longer shown does not keep reacting to save
        /// messages.
        /// </summary>
        private void ErgebnisAbschnittView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((ErgebnisAbschnittViewModel)DataContext).UnregisterSaveDataEvent();
            }
        }
        #endregion
    }
}
