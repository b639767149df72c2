/*
 * Code-behind for the acquisition edit view. It routes the reference number control's permission
 * request to whichever of the two acquisition view model kinds is the DataContext.
 */
using Priletra.life.Content.Auftrag.Akquise.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Akquise
{
    /// <summary>
    /// Interaktionslogik für AkquisitionEditView.xaml
    /// </summary>
    public partial class AkquisitionEditView : UserControl
    {
        public AkquisitionEditView()
        {
            InitializeComponent();
            // The reference number control calls this handler before it continues, and the handler
            // hands over the continuation.
            RefNumbers.CheckPermission = OnRefNumCheckPermissionRequested;
        }

        /// <summary>
        /// Each cast yields null unless it matches, so at most one CheckPermission runs. With any
        /// other DataContext nothing runs, and continueExecution is never called from here.
        /// </summary>
        void OnRefNumCheckPermissionRequested(Action continueExecution)
        {
            (DataContext as AkquisitionEditViewModel<AkquisitionAsaflexViewModel>)?.CheckPermission(continueExecution);
            (DataContext as AkquisitionEditViewModel<AkquisitionViewModel>)?.CheckPermission(continueExecution);
        }
    }
}
