/*
 * Code-behind that handles one routed command for a ZeiterfassungPageViewModel taken from
 * DataContext, where the string parameter "ADD" or "DEL" chooses the action. "ADD" appends a new
 * item for the current client with Berechnungsart 0. "DEL" removes the selected item unless it is
 * in use, in which case only a message is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Editors;

namespace Priletra.life.Zeiterfassung
{
    public partial class ZeiterfassungsartenEditView : UserControl
    {
        #region Konstruktor

        public ZeiterfassungsartenEditView()
        {
            InitializeComponent();
        }

        #endregion

        #region Implementierung

        /// <summary>
        /// Null when DataContext is missing or of another type; the CanExecute handler checks this
        /// before the command can run.
        /// </summary>
        ZeiterfassungPageViewModel ViewModel
        {
            get { return DataContext as ZeiterfassungPageViewModel; }
        }

        #endregion

        #region Event Handling

        private void AddArtCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null parameter or any other string leaves CanExecute at its default of false, so
            // the command stays disabled.
            if (e.Parameter != null)
            {
                switch (e.Parameter.ToString())
                {
                    case "ADD":
                        e.CanExecute = ViewModel != null && ViewModel.Zeiterfassungsarten != null;
                        break;
                    case "DEL":
                        e.CanExecute = ViewModel != null && ViewModel.SelectedZeiterfassungsart != null;
                        break;
                }
            }
        }

        private void AddArtCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Relies on CanExecute having passed, so Parameter, ViewModel and the selection are
            // not checked again here.
            switch (e.Parameter.ToString())
            {
                case "ADD":
                    Priletra.life.data.EntityClasses.Zeiterfassungsarten zeiterfassungsArt = new data.EntityClasses.Zeiterfassungsarten()
                    {
                        MandantID = Identity.IdentityManager.ClientId,
                        Berechnungsart = 0
                    };

                    ViewModel.Zeiterfassungsarten.Add(new ZeiterfassungsartViewModel(zeiterfassungsArt));                    
                    break;
                case "DEL":
                    // An item that is in use is left untouched: it is neither flagged nor removed,
                    // and the handler returns after the message.
                    if (ViewModel.SelectedZeiterfassungsart.IsInUse)
                    {
                        Raldero.Components.Dialogs.Msg.Show("Zeiterfassung", "Löschen nicht möglich",
                            $"Die Zeiterfassungsart \"{ViewModel.SelectedZeiterfassungsart.Bezeichnung}\" kann nicht gelöscht werden, da sie bereits in mindestens in einer Buchung verwendet wurde.");
                        return;
                    }

                    // The flag is set on the item's TechDaten before removal, so the removed
                    // object still carries it.
                    ViewModel.SelectedZeiterfassungsart.TechDaten.Geloescht = true;
                    ViewModel.Zeiterfassungsarten.Remove(ViewModel.SelectedZeiterfassungsart);                    
                    break;
            }
        }

        #endregion
    }
}
