using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels;

/// <summary>
/// Wizard page for the contract's main data; values are copied from the shared wizard model on
/// entry and written back on leaving.
/// </summary>
internal class ContractMainDataPageViewModel : Raldero.Components.Wizard.WizardPageViewModelBase<NewContractWizardViewModel>
{
    #region Konstruktor/Init

    public ContractMainDataPageViewModel()
    {
        GetPossibleDescriptions();
    }

    private void GetPossibleDescriptions()
    {
        using var db = ConnectionManager.NewDataContext();
        // Offers every tariff description already used by a non-deleted contract, once each, so
        // the user can reuse an existing wording.
        PossibleDescriptions = db.Verträge.Where(x => !x.TechDaten.Geloescht).Select(x => x.Tarifbezeichnung).Distinct().ToArray();
    }

    #endregion Konstruktor/Init

    #region Properties

    /// <summary>
    /// The available payment conditions
    /// </summary>
    public IEnumerable<RechnungenZahlungsbedingungen> Zahlungsbedingungen
    {
        get => GetValue<IEnumerable<RechnungenZahlungsbedingungen>>();
        set => SetValue(value);
    }


    /// <summary>
    /// The number of the contract
    /// </summary>
    public int ContractNumber
    {
        get => GetValue<int>();

        set => SetValue(value);
    }

    /// <summary>
    /// List of all available descriptions
    /// </summary>
    public IEnumerable<string> PossibleDescriptions
    {
        get => GetValue<IEnumerable<string>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Verwaltungshilfe die die tarifbezeichnung anzeigt
    /// </summary>
    public string Description
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The primary key of the contract type
    /// </summary>
    public int ContractType
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    /// The primary key of the contracted product
    /// </summary>
    public int? ProductId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    /// The primary key of the customer, who aquires the product contracted
    /// </summary>
    public int? CustomerId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public Raldero.Types.Enums.RechnungVersandarten Rechnungsform
    {
        get => GetValue<Raldero.Types.Enums.RechnungVersandarten>();
        set => SetValue(value);
    }

    #endregion Properties

    #region Overrides

    /// <summary>
    /// Initialize the view and restore values previously chosen by the user
    /// </summary>
    /// <param name="e">The event args passed by the navigation routine</param>
    public override void NavigatedTo(Raldero.Components.Wizard.NavigationEventArgs e)
    {
        // Not awaited, so the payment conditions arrive after the remaining fields are restored
        // and the list binding updates when the query completes.
        GetPaymentConditionsAsync();
        ContractNumber = WizardViewModel.Data.ContractNumber;
        Description = WizardViewModel.Data.Description;
        CustomerId = WizardViewModel.Data.CustomerId;
        ContractType = WizardViewModel.Data.ContractType;
        ProductId = WizardViewModel.Data.ProductId;
        Rechnungsform = WizardViewModel.Data.Rechnungsform;
        ZahlungsbedingungId = WizardViewModel.Data.ZahlungsbedingungId;
    }

    /// <summary>
    /// Loads the non-deleted payment conditions without tracking, since they are only shown for
    /// selection.
    /// </summary>
    private async Task GetPaymentConditionsAsync()
    {
        await using var db = ConnectionManager.NewDataContext();

        var result = await db.RechnungenZahlungsbedingungen.AsNoTracking().Where(x => !x.TechDaten.Geloescht).ToArrayAsync();
        Zahlungsbedingungen = result;
    }

    /// <summary>
    /// Update the model
    /// </summary>
    /// <param name="e"></param>
    public override void NavigatingFrom(Raldero.Components.Wizard.NavigatingEventArgs e)
    {
        // A contract type key of 0 means none was chosen; leaving the page is blocked until one is
        // picked.
        if (ContractType == 0)
        {
            Raldero.Components.Dialogs.Msg.Show("Vertrag anlegen",
                "Fehlende Daten",
                "Sie sind dabei einen Vertrag ohne eine Vertragsart anzulegen, dies ist so nicht vorgesehen.<br/>" +
                "Ihre Navigation wurde abgebrochen.<br/><br/>" +
                "Korrigieren Sie Ihre Eingabe und versuchen es erneut.");

            e.Cancel = true;

            return;
        }

        // Only reached when a contract type is set, so the shared model never receives a zero
        // contract type from this page.
        WizardViewModel.Data.ContractNumber = ContractNumber;
        WizardViewModel.Data.Description = Description;
        WizardViewModel.Data.CustomerId = CustomerId;
        WizardViewModel.Data.ContractType = ContractType;
        WizardViewModel.Data.ProductId = ProductId;
        WizardViewModel.Data.Rechnungsform = Rechnungsform;
        WizardViewModel.Data.ZahlungsbedingungId = ZahlungsbedingungId;
    }

    public int? ZahlungsbedingungId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    #endregion Overrides
}
