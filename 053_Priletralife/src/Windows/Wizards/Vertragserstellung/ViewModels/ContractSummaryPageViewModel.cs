/*
 * Drives the contract wizard's final page. On navigation it takes the shared contract model and
 * builds display texts for product, runtime, order period, contract type, payment interval and
 * customer, partly through database lookups. Ticking DataIsCorrect enables the wizard's finish
 * button. OnFinish maps the model onto a new contract entity and saves it in a fresh data context.
 * On success it stores the entity on the wizard as CreatedContract. A failed save shows an error
 * and keeps the wizard open.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Windows.Wizards.Vertragserstellung.Models;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels;

internal class ContractSummaryPageViewModel : Raldero.Components.Wizard.WizardPageViewModelBase<NewContractWizardViewModel>
{
    /// <summary>
    /// The summary data
    /// </summary>
    public NewContractModel SummaryData
    {
        get => GetValue<NewContractModel>();
        set => SetValue(value);
    }

    public string CustomerName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The contract's runtime (display) in months
    /// </summary>
    public string RuntimeDisplay
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The order period (display)
    /// </summary>
    public string OrderPeriodDisplay
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The contract type (display)
    /// </summary>
    public string ContractTypeDisplay
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The interval at which the retailment bill is due
    /// </summary>
    public string PaymentIntervalDisplay
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// The name of the product set
    /// </summary>
    public string ProductNameDisplay
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Defines wether the user has checked if the entered contract data is valid
    /// </summary>
    public bool DataIsCorrect
    {
        get => GetValue<bool>();
        // The callback passed to SetValue mirrors the flag onto the wizard, so unticking disables
        // the finish button again.
        set => SetValue(value, DataIsCorrectChanged);
    }

    private void DataIsCorrectChanged() => WizardViewModel.IsFinishButtonEnabled = DataIsCorrect;

    /// <summary>
    /// Initializes the summary
    /// </summary>
    /// <param name="e"></param>
    public override void NavigatedTo(Raldero.Components.Wizard.NavigationEventArgs e)
    {
        // Takes the wizard's model by reference; the display setters below all read from it.
        SummaryData = WizardViewModel.Data;
        SetProductNameDisplay();
        SetRuntimeDisplay();
        SetOrderPeriodDisplay();
        SetContractTypeDisplay();
        SetPaymentPeriodDisplay();
        SetCustomerName();
    }

    /// <summary>
    /// Saves the new contract and finishes the wizard
    /// </summary>
    /// <returns>Returns true, if the wizard can be finished.</returns>
    public override async Task<bool> OnFinish()
    {
        Verträge newContract = new Verträge();
        var data = WizardViewModel.Data;
        // A missing customer or product id becomes 0 rather than null, because GetValueOrDefault
        // on an empty int? returns 0.
        newContract.KundeID = data.CustomerId.GetValueOrDefault();
        newContract.Auftragsdatum = data.OrderDate;
        newContract.GeplanterZeitraum = data.OrderPeriod;
        newContract.LaufzeitMonate = data.Runtime;
        newContract.ProduktID = data.ProductId.GetValueOrDefault();
        newContract.Tarifbezeichnung = data.Description;
        newContract.VertragsNr = data.ContractNumber;
        // A new contract always starts at version 1 with a fixed history note.
        newContract.Version = 1;
        newContract.ZahlPeriode = data.Period;
        newContract.VertragsartID = data.ContractType;
        newContract.ZahlungsbedingungID = data.ZahlungsbedingungId;
        newContract.Versionshistory = "Vertrag angelegt";

        await using var db = ConnectionManager.NewDataContext();
        await db.Verträge.AddAsync(newContract);

        try
        {
            // Only the save is guarded. On failure the method returns false, so the wizard does
            // not finish, and CreatedContract is not assigned.
            await db.SaveChangesAsync();
        }
        catch (Exception ex)
        {
            Raldero.Components.Dialogs.Msg.Show(
                "Vertrag anlegen",
                "Speicherfehler",
                "Beim Anlegen des neuen Vertrages ist leider ein Fehler aufgetreten, Sie können den Speicherversuch wiederholen.",
                Raldero.Components.Dialogs.MsgButtons.OK,
                Raldero.Components.Dialogs.MsgIcons.Error,
                Raldero.Components.Dialogs.MsgResult.OK,
                ex);
            return false;
        }

        WizardViewModel.CreatedContract = newContract;

        return true;
    }

    private void SetCustomerName()
    {
        using var db = ConnectionManager.NewDataContext();

        // Single throws unless exactly one company has the id; without a customer id, placeholder
        // text is shown instead.
        CustomerName = SummaryData.CustomerId.HasValue
            ? db.FirmenBase.Single(x => x.ID == SummaryData.CustomerId).Anzeigename
            : "Kein Kunde gewählt";
    }

    private void SetProductNameDisplay()
    {
        using var db = ConnectionManager.NewDataContext();

        // Without a product id the lookup is skipped and a placeholder is shown.
        ProductNameDisplay = SummaryData.ProductId.HasValue
            ? db.Produkte.SingleOrDefault(x => x.ID == SummaryData.ProductId).Bezeichnung
            : "Kein Produkt ausgewählt";
    }

    private void SetPaymentPeriodDisplay()
    {
        // The cast to Intervall only serves the null test. The name lookup uses the raw number,
        // and Enum.GetName returns null for a value with no named member.
        var display = SummaryData.Period == null ? null : (Raldero.Types.Enums.Intervall?)SummaryData.Period;
        PaymentIntervalDisplay = display == null ? "Kein Zahlungsintervall festgelegt." : Enum.GetName(typeof(Raldero.Types.Enums.Intervall), SummaryData.Period);
    }

    private void SetContractTypeDisplay()
    {
        using var db = ConnectionManager.NewDataContext();

        var available = db.Vertragsarten.AsNoTracking().ToArray();
        // Only a contract type that has the chosen id and is not marked deleted yields a name;
        // otherwise the fallback text is shown.
        var display = db.Vertragsarten.AsNoTracking().SingleOrDefault(x => x.ID == SummaryData.ContractType && !x.TechDaten.Geloescht);
        ContractTypeDisplay = display == null ? "Vertragsart unbekannt." : display.Bezeichnung;
    }

    private void SetOrderPeriodDisplay()
    {
        // The text comes from the period type's own ToString. The model creates OrderPeriod with a
        // new instance, so the null branch applies only if something cleared it.
        OrderPeriodDisplay = SummaryData.OrderPeriod == null ? "Kein Zeitraum festgelegt." : SummaryData.OrderPeriod.ToString();
    }

    private void SetRuntimeDisplay()
    {
        // Null and 0 both count as no runtime; for example, 24 is shown as "24 Monate".
        RuntimeDisplay = SummaryData.Runtime == null || SummaryData.Runtime == 0 ? "Keine Laufzeit festgelegt." : $"{SummaryData.Runtime.Value} Monate";
    }
}
