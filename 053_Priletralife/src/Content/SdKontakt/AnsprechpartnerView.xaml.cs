/*
 * Code-behind for the Ansprechpartner control. It creates its own view model and exposes it
 * through a read-only property. It sets that view model as the DataContext and passes
 * permission-check requests, with their continuation, on to it.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using Raldero.Components.Commands;
using System;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für AnsprechpartnerView.xaml
    /// </summary>
    public partial class AnsprechpartnerView : UserControl
    {
        public AnsprechpartnerView()
        {
            // The view model is created and made the DataContext before InitializeComponent, so
            // bindings in the markup resolve against it while the content is built.
            ViewModel = new AnsprechpartnerViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        public AnsprechpartnerViewModel ViewModel { get; }

        /// <summary>
        /// Passes the continuation to the view model unchanged; the view itself does no permission
        /// logic.
        /// </summary>
        private void OnCheckPermissionRequested(Action continueExecution)
        {
            ViewModel.OnCheckPermissionRequested(continueExecution);
        }
    }
}
