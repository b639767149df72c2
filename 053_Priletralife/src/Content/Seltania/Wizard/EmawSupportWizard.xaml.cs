/*
 * Window hosting the EMAW support wizard. It creates the shared wizard view model and sets it as
 * the DataContext before building the XAML.
 */
using Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;

namespace Priletra.life.Content.Seltania.Wizard
{
    /// <summary>
    /// Interaktionslogik für EmawSupportWizard.xaml
    /// </summary>
    public partial class EmawSupportWizard : ThemedWindow
    {
        #region Delecarations
        private readonly EmawSupportWizardViewModel ViewModel;
        #endregion

        #region Constructor
        public EmawSupportWizard()
        {
            ViewModel = new EmawSupportWizardViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the view model exists and the window
        /// is initialized before InitialParameter is stored.
        /// </summary>
        public EmawSupportWizard(EmawSupportWizardParameter parameter) : this() => ViewModel.InitialParameter = parameter;
        #endregion
    }
}
