/*
 * Code-behind for the master-data control. It creates a StammdatenViewModel, keeps it in a private
 * field and sets it as DataContext. Two event handlers pass the Berufsfelder edit request and the
 * reference-number permission check straight on to that view model.
 */
using Priletra.life.Content.SdKontakt.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enums;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für StammdatenView.xaml
    /// </summary>
    public partial class StammdatenView : UserControl
    {
        private readonly StammdatenViewModel ViewModel;

        public StammdatenView()
        {
            ViewModel = new StammdatenViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Passes the sender and event arguments on unchanged; the view model decides what the
        /// dialog does.
        /// </summary>
        private void Berufsfelder_EditSource(object sender, EventArgs e)
        {
            ViewModel.OnBerufsfeldDialogRequested(sender, e);
        }

        /// <summary>
        /// Passes the continuation on unchanged; whether and when it runs is up to the view model.
        /// </summary>
        private void OnRefNumCheckPermissionRequested(Action continueExecution)
        {
            ViewModel.OnRefNumCheckPermissionRequested(continueExecution);
        }
    }
}
