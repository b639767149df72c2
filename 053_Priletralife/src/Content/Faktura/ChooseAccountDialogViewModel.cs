/*
 * Loads the bank connections of either a company or a person and picks a default account for the
 * chosen payment term. The constructor stores the owner IDs and the payment terms and sets the
 * preselected term through SetValue, bypassing the property setter and its change callback. It
 * then starts loading. DetermineSelectedAccount runs once the accounts are loaded and again on
 * every later change of the payment term.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Faktura;

public class ChooseAccountDialogViewModel: ContentViewModel
{
    /// <summary>
    /// When FirmaId has a value, the query filters by company and ignores PersonId.
    /// </summary>
    private int? FirmaId;
    private int? PersonId;

    public ObservableCollection<AccountViewModel> Accounts {get;  private set;} = new ObservableCollection<AccountViewModel>();

    public ChooseAccountDialogViewModel(int? FirmaId, int? PersonId, ObservableCollection<PaymentTermViewModel> Zahlungsbedingungen, PaymentTermViewModel PreselectedZahlungsbedingung)
    {
        this.FirmaId = FirmaId;
        this.PersonId = PersonId;

        this.Zahlungsbedingungen = Zahlungsbedingungen;
        SetValue(PreselectedZahlungsbedingung, nameof(SelectedZahlungsbedingung));
        
        // This call is not awaited, so the constructor returns before Accounts is filled and
        // SelectedAccount is set later.
        LoadAccountsAsync();
    }
    
    /// <summary>
    /// Being async void, this method cannot be awaited, and its completion is not visible to the
    /// constructor.
    /// </summary>
    private async void LoadAccountsAsync()
    {
        await using var db = ConnectionManager.NewDataContext(nameof(ChooseAccountDialogViewModel)+ "::" + nameof(LoadAccountsAsync));
        
        // The query keeps only entries of the chosen owner whose TechDaten are not marked deleted.
        foreach (var bankDbEntry in await db.Bankverbindungen.Where(x => (FirmaId.HasValue ? (x.FirmaID.HasValue && x.FirmaID.Value == FirmaId.Value) : (x.PersonID.HasValue && x.PersonID.Value == PersonId.Value)) && x.TechDaten.Geloescht == false).ToArrayAsync())
        {
            Accounts.Add(new AccountViewModel(bankDbEntry));
        }

        // This runs after every account is added, so the default is picked from the full list.
        DetermineSelectedAccount();
    }

    public AccountViewModel SelectedAccount
    {
        get => GetValue<AccountViewModel>();
        set => SetValue(value);
    }

    public ObservableCollection<PaymentTermViewModel> Zahlungsbedingungen { get; private set; }

    public PaymentTermViewModel SelectedZahlungsbedingung
    {
        get => GetValue<PaymentTermViewModel>();
        set => SetValue(value, OnSelectedZahlungsbedingungChanged, nameof(SelectedZahlungsbedingung));
    }

    private void OnSelectedZahlungsbedingungChanged()
    {
        DetermineSelectedAccount();
    }

    private void DetermineSelectedAccount()
    {
        // For direct-debit terms only accounts flagged for membership fees qualify. One also
        // flagged Lastschrift wins; failing that, the first one whose period contains today wins.
        // If none qualify, SelectedAccount becomes null. For any other term, or no term, the first
        // account valid today is picked.
        if (SelectedZahlungsbedingung is not null && SelectedZahlungsbedingung.Zahlungsweise == (int)Zahlarten.Lastschrift)
        {
            var eligibleAccounts = Accounts.Where(x => x.Nutzungsart is not null && x.Nutzungsart.Value.HasFlag(BankverbindungNutzungsart.Mitgliedbeitraege)).ToArray();
            
            // Priority 1: Account that has BuchungsTyp == lastschrift 
            SelectedAccount = eligibleAccounts.Where(x => x.Nutzungsart.Value.HasFlag(BankverbindungNutzungsart.Lastschrift)).FirstOrDefault();
            
            // Priority 2: Account that has no BuchungsTyp == lastschrift and has valid date
            if (SelectedAccount is null)
            {
                SelectedAccount = eligibleAccounts.Where(x => !x.Nutzungsart.Value.HasFlag(BankverbindungNutzungsart.Lastschrift) && x.OriginalItem.Gültigkeit.Contains(System.DateTime.Today)).FirstOrDefault();
            }
        }
        else
        {
            SelectedAccount = Accounts.Where(x => x.OriginalItem.Gültigkeit.Contains(System.DateTime.Today)).FirstOrDefault();
        }
   }
}
