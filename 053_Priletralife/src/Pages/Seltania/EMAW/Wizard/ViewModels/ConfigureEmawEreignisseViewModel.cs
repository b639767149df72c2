/*
 * Wizard page where the user enters a case number, a reason and one or more BA customer numbers.
 * Values from the wizard's initial parameter prefill the first two. Leaving the page checks all
 * three in turn. Only if all pass are they written, together with a customer-number filter, into
 * the wizard's process.
 */
using System.Collections.ObjectModel;
using Priletra.life.Content.Abwesenheit.Datenmodelle;
using Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using Raldero.Types.Enums;
using System.Linq;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

public partial class ConfigureEmawEreignisseViewModel : WizardPageViewModelBase<EmawSupportWizardViewModel>
{
    public ConfigureEmawEreignisseViewModel()
    {
        // Starts with one empty row so an input field is there at first.
        TnNumbers =
        [
            new TnNumberViewModel(this)
        ];

        AddCommand = new(AddCommandExecuted);
        DeleteCommand = new(DeleteCommandExecuted);
    }

    public string Vorgangsnummer
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Reason
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public ObservableCollection<TnNumberViewModel> TnNumbers { get; }

    /// <summary>
    /// Fügt eine neue <see cref="TnNumberViewModel"/> hinzu
    /// </summary>
    public RelayCommand<string> AddCommand { get; }

    /// <summary>
    /// The command parameter becomes the new row's value.
    /// </summary>
    private void AddCommandExecuted(string value)
    {
        TnNumbers.Add(new(this, value));
    }

    /// <summary>
    /// Löscht eine <see cref="TnNumberViewModel"/>
    /// </summary>
    public RelayCommand<TnNumberViewModel> DeleteCommand { get; }

    private void DeleteCommandExecuted(TnNumberViewModel Item)
    {
        TnNumbers.Remove(Item);
    }

    public override void NavigatedTo(NavigationEventArgs e)
    {
        EmawSupportWizardParameter? initialParameter = WizardViewModel.InitialParameter;

        // ??= fills only empty fields, so returning to the page keeps what the user typed.
        Vorgangsnummer ??= initialParameter?.Vorgangsnummer;
        Reason ??= initialParameter?.Reason;

        base.NavigatedTo(e);
    }

    public override void NavigatingFrom(NavigatingEventArgs e)
    {
        // The checks run in order, and each later one is skipped once e.Cancel is set, so only the
        // first problem is shown.
        if (string.IsNullOrEmpty(Vorgangsnummer))
        {
            Msg.Show("EMAW-Support Assistent", "Fortfahren nicht möglich", "Die Vorgangsnummer wurde nicht angegeben.<br/><br/>Korrigieren Sie Ihre Angaben.");
            e.Cancel = true;
        }

        if (!e.Cancel && string.IsNullOrEmpty(Reason))
        {
            Msg.Show("EMAW-Support Assistent", "Fortfahren nicht möglich", "Die Grund wurde nicht angegeben.<br/><br/>Korrigieren Sie Ihre Angaben.");
            e.Cancel = true;
        }

        if (!e.Cancel)
        {
            // Fails when there are no rows or when every row is null or empty.
            if (!TnNumbers.Any() || TnNumbers.All(x => string.IsNullOrEmpty(x.Value)))
            {
                Msg.Show("EMAW-Support Assistent", "Fortfahren nicht möglich", "Es wurden keine BA-Nummern angegeben.<br/><br/>Korrigieren Sie Ihre Angaben.");
                e.Cancel = true;
            }
        }

        if (!e.Cancel)
        {
            // Process data is written only after every check has passed.
            WriteProcessData();
        }

        base.NavigatingFrom(e);
    }

    /// <summary>
    /// Hands the case number and reason (for the audit entry) and the filter to the process: the
    /// messages of the participants whose BA customer numbers were entered.
    /// </summary>
    private void WriteProcessData()
    {
        var proc = WizardViewModel.Process!;
        // Values are trimmed, empty ones are dropped and duplicates are removed. Example: " 123 ",
        // "123", "" gives ["123"].
        var numbers = TnNumbers.Select(x => x.Value?.Trim()).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToArray();
        proc.Vorgangsnummer = Vorgangsnummer;
        proc.Reason = Reason;
        // The lambda captures this array; a participant matches when its customer number equals
        // one entry exactly.
        proc.FilterPredicate = x => numbers.Contains(x.Kunde.Kundennummer);
    }
}
