/*
 * Wizard page model for the import wizard. Its constructor wires ProcessCommand, which takes an
 * action name string, to a private handler.
 */
using Raldero.Components.Commands;
using Raldero.Components.Wizard;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;

public class FilesFromLibraryViewModel : WizardPageViewModelBase<BelegimportWizardViewModel>
{
    public FilesFromLibraryViewModel()
    {
        ProcessCommand = new RelayCommand<string>(ProcessCommandExecuted);
    }

    public RelayCommand<string> ProcessCommand { get; }
    
    private void ProcessCommandExecuted(string actionName)
    {
    }
}
