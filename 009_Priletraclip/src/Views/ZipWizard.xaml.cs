/*
 * Code-behind for the zip wizard; when the wizard finishes, it writes into the view model's Result
 * whether finishing was cancelled.
 */
using DevExpress.Xpf.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Core;
using Priletra.clip.ViewModels.Pages;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for ZipWizard.xaml
    /// </summary>
    public partial class ZipWizard : ThemedWindow
    {
        public ZipWizard()
        {
            InitializeComponent();
        }

        private void Wizard_Finish(object sender, CancelEventArgs e)
        {
            if (DataContext is ZipWizzardViewModel viewModel)
            {
                // True unless Cancel is already set; any other data context leaves Result
                // untouched.
                viewModel.Result = !e.Cancel;
            }
        }
    }
}
