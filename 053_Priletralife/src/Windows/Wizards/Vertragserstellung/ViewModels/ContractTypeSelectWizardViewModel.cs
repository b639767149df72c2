using Priletra.life.data;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels;

using Raldero.Components.Commands;

using System.Windows.Input;

/// <summary>
/// First wizard page: choosing standard or framework contract sets the flag, assigns a number and
/// jumps straight to the main data page.
/// </summary>
internal class ContractTypeSelectWizardViewModel : Raldero.Components.Wizard.WizardPageViewModelBase<NewContractWizardViewModel>
{
    public ContractTypeSelectWizardViewModel() => ActionCommand = new RelayCommand<string>(ActionCommandExecuted);

    /// <summary>
    /// Command parameters other than the two known keys are ignored.
    /// </summary>
    private void ActionCommandExecuted(string command)
    {
        switch (command)
        {
            case "STANDARD":
                StandardContractSelected();
                break;

            case "RAHMENVERTRAG":
                RvContractSelected();
                break;
        }
    }

    public ICommand ActionCommand { get; }

    /// <summary>
    /// Sets the IsRahmenvertrag to false
    /// </summary>
    public void StandardContractSelected()
    {
        WizardViewModel.Data.IsRahmenvertrag = false;
        CreateDefaultData();
    }

    /// <summary>
    /// Sets the IsRahmenvertrag property to true
    /// </summary>
    public void RvContractSelected()
    {
        WizardViewModel.Data.IsRahmenvertrag = true;
        CreateDefaultData();
    }

    /// <summary>
    /// Creates some default data for the model provided by the wizard
    /// </summary>
    private void CreateDefaultData()
    {
        //Creates the new contract number
        WizardViewModel.Data.ContractNumber = GetNewContractNumber();

        //continues with the next page
        Raldero.Components.Wizard.WizardPageBase? page = WizardViewModel.NavigationController.GetPageByName("ContractMainDataPage");
        WizardViewModel.NavigationController.SetPage(page);
    }

    /// <summary>
    /// Retrieve the next contract number
    /// </summary>
    /// <returns></returns>
    private int GetNewContractNumber()
    {
        using (var db = ConnectionManager.NewDataContext())
        {
            // Next number is the highest existing contract number plus one, deleted contracts
            // included; with no contracts the first number is 1. Two wizards open at once can get
            // the same number.
            return (db.Verträge.Max(x => (int?)x.VertragsNr) ?? 0) + 1;
        }
    }
}
