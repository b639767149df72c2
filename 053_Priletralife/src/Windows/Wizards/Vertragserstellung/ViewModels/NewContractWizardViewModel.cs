using Priletra.life.data.EntityClasses;
using Priletra.life.Windows.Wizards.Vertragserstellung.Models;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels;

/// <summary>
/// Shared state of the contract wizard, holding the data every page reads and writes.
/// </summary>
public class NewContractWizardViewModel : Raldero.Components.Wizard.WizardViewModelBase
{
    /// <summary>
    /// Set by the summary page only after the contract has been saved.
    /// </summary>
    public Verträge CreatedContract;

    public NewContractWizardViewModel()
    {
        WizardTitle = "Neuen Vertrag anlegen";
        Data = new NewContractModel();
    }

    public string WizardTitle {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Gets or Sets the data of the new contract
    /// </summary>
    public NewContractModel Data
    {
        get => GetValue<NewContractModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// Gets or Sets wether the finish button is enabled
    /// </summary>
    public bool IsFinishButtonEnabled
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
}
