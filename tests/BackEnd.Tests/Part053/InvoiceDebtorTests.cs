using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.Content.Faktura;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Invoicing: the debtor chosen for a receipt is written by InvoiceManager.ApplyCustomerDataAsync, a company into
/// FirmaID (where the receipt's display text looks it up), a person into PersonID. Its callers name a company Mandant or
/// Kontakt ("Debitor bearbeiten", ChooseCustomerDialogViewModel) or Firma (AGH billing). The receipt's view model's own
/// constructor and 004's base need WPF (EnumItemsSource, the dispatcher), so it is made with its MVVM base's constructor.
/// </summary>
public class InvoiceDebtorTests
{
    [Theory]
    [InlineData(RessourcenTrägerarten.Mandant, true)]
    [InlineData(RessourcenTrägerarten.Kontakt, true)]
    [InlineData(RessourcenTrägerarten.Firma, true)]
    [InlineData(RessourcenTrägerarten.Teilnehmer, false)]
    public void A_chosen_company_is_the_receipts_company_and_a_person_its_person(RessourcenTrägerarten Kind, bool Company)
    {
        var receipt = (InvoiceViewModel)RuntimeHelpers.GetUninitializedObject(typeof(InvoiceViewModel));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(receipt, null);
        // the debtor chosen before: a company or a person of the other kind
        (receipt.FirmaID, receipt.PersonID) = Company ? ((int?)null, (int?)5) : (6, null);

        InvoiceManager.Instance.ApplyCustomerDataAsync(receipt, Kind, "10042", 7, 3).GetAwaiter().GetResult();

        Assert.Equal(Company ? (7, (int?)null) : (null, 7), (receipt.FirmaID, receipt.PersonID));
        Assert.Equal((3, 10042), (receipt.DebitorAdresseID!.Value, receipt.DebitorNr!.Value));
    }
}
