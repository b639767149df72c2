/*
 * Saves a folder of bank contacts through Admin into a stream and loads it into a second Admin.
 * The tests check the contact order, the account list built from the loaded contacts, and that
 * loading replaces the contacts held before. The last test shows that a product version must start
 * with a number.
 */
using Galvira.FinTS;
using Priletra.cash.fints;

namespace BackEnd.Tests.Part042;

public class ContactFolderTests
{
    private static FinContact Contact(string name, params FinAcctInfo[] accounts)
    {
        var contact = new FinContact { ContactName = name, BankCode = "12345678", UserID = "user1" };
        // Only contacts given accounts get a UPD, so the second contact in the first test has none
        // and adds no accounts.
        if (accounts.Length > 0)
            contact.UPD = new FinUPD(accounts);
        return contact;
    }

    private static FinAcctInfo Acct(string no, string iban, int type, string holder1, string holder2) => new()
    {
        Acct = new FinAcct { AcctNo = no, BankCode = "12345678", IBAN = iban, BIC = "TESTDEFFXXX", Currency = "EUR" },
        AcctName = "Konto " + no, AcctHolderName1 = holder1, AcctHolderName2 = holder2, AcctType = type,
    };

    [Fact]
    public void StoredFolderLoadsBackAndListsTheAccounts()
    {
        var admin = new Admin("TEST", "2.5.1-beta");
        admin.ContactFolder.Add(Contact("Giro und Karte",
            Acct("100", "DE89370400440532013000", 1, "Erika", "Mustermann"),
            Acct("200", "DE02120300000000202051", 50, "Erika Mustermann", null)));
        admin.ContactFolder.Add(Contact("Noch nicht synchronisiert"));

        using var stored = admin.SaveContactFolder();
        var loaded = new Admin("TEST", "1.0");
        loaded.LoadContactFolder(stored);

        Assert.Equal(new[] { "Giro und Karte", "Noch nicht synchronisiert" }, loaded.ContactFolder.Contacts.Select(c => c.ContactName));
        var accounts = loaded.GetAccounts();
        Assert.Equal(2, accounts.Count);
        // Account type 1 comes back as Giro and type 50 as CreditCard. The two holder name parts
        // of the first account are joined with a space, while a full name with a null second part
        // stays as it is.
        Assert.Equal(("100", "DE89370400440532013000", "Erika Mustermann", "EUR", AccountClasses.Giro),
            (accounts[0].Konto, accounts[0].IBAN, accounts[0].Inhaber, accounts[0].Currency, accounts[0].AccountClass));
        Assert.Equal(("Erika Mustermann", AccountClasses.CreditCard), (accounts[1].Inhaber, accounts[1].AccountClass));
        // Each account refers back to the loaded contact instance, not to a copy of the saved one.
        Assert.Same(loaded.ContactFolder.Contacts[0], accounts[1].FinContact);
    }

    [Fact]
    public void LoadingReplacesTheContactsHeldBefore()
    {
        var first = new Admin("TEST", "1.0");
        first.ContactFolder.Add(Contact("A"));
        using var stored = first.SaveContactFolder();

        var admin = new Admin("TEST", "1.0");
        admin.ContactFolder.Add(Contact("B"));
        admin.ContactFolder.Add(Contact("C"));
        admin.LoadContactFolder(stored);

        Assert.Equal("A", Assert.Single(admin.ContactFolder.Contacts).ContactName);
    }

    [Fact]
    public void ProductVersionWithoutLeadingNumberIsRefused()
    {
        Assert.Throws<ArgumentException>(() => new Admin("TEST", "beta-3"));
    }
}
