/*
 * Wizard window for the invoice import. It creates a new BelegimportWizardViewModel whatever
 * parameter is given, and loads its XAML when the base class asks.
 */
using System.Windows;
using Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;
using Priletra.life.Managers.Invoicing;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;

public partial class BelegimportWizard : WizardDialogWindow
{
    protected override WizardViewModelBase CreateViewModel(object parameter = null)
    {
        return new BelegimportWizardViewModel();
    }
    
    protected override void InitializeComponentAction()
    {
        InitializeComponent();
    }
}
