using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.DATEV;
using Priletra.life;
using Priletra.life.Content.Finanzen;
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Finance: a DATEV file of account labels written through 026 is read back and imported by the
/// DATEV exchange wizard into the fiscal year the BookingManager finds. (Bookings and batches go
/// through BookingViewModel and BookingBatchViewModel, whose constructors need WPF, and balances
/// through the account cache, which reads the WPF application's settings: not testable here.)
/// Logged out, the client id is 0.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class FinanzenDatevImportTests
{
    static readonly DateTime WjBeginn = new(2026, 1, 1);

    static BookingManager Manager => BookingManager.GetInstance();

    static Konten Account(int Konto, string Beschriftung, int? FE = null) => new()
    {
        WirtschaftsjahrID = 1, Konto = Konto, Beschriftung = Beschriftung, Kontoart = 1, FE = FE, Zusatzfunktion = "", BUSchluessel = "", Kontenzweck = "", TechDaten = new TechDatenType()
    };

    static void SeedFiscalYear()
    {
        // the acronym the login sets, written into what the import stores
        CommonValueTypeBase.UserAcronym = "BH";
        using (var db = ConnectionManager.NewDataContext())
        {
            db.Add(new Standardkontenrahmen { ID = 3, Bezeichnung = "SKR 03", Kuerzel = "SKR03", Gültigkeit = new ZeitraumType() });
            db.Add(new Wirtschaftsjahre { ID = 1, MandantID = 0, KontenrahmenID = 3, Bezeichnung = "2026", WKZ = "EUR", LängeSachkonten = 4, Zeitraum = new ZeitraumType(WjBeginn, new DateTime(2026, 12, 31)), TechDaten = new TechDatenType(), KontobereichDebitoren = new(), KontobereichKreditoren = new() });
            db.AddRange(Account(1200, "Bank", FE: 9), Account(8400, "Erlöse 19 %"), Account(10001, "Kunde Muster"));
            db.SaveChanges();
        }
        Manager.InitializeFiscalYearsAsync().GetAwaiter().GetResult();
    }

    static Schnittstelle LabelFile(DateTime Beginn, params SchnittstellenKontenbeschriftungen[] Daten)
    {
        var export = new Schnittstelle("Steuerbüro", "SB");
        (export.Header.Datenkategorie, export.Header.Formatname, export.Header.Bezeichnung) = (Datenkategorien.Sachkontenbeschriftungen, Formatnamen.Kontenbeschriftungen, "Kontenbeschriftungen");
        (export.Header.WjBeginn, export.Header.DatumVon, export.Header.DatumBis) = (Beginn, WjBeginn, new DateTime(2026, 1, 31));
        export.Daten.AddRange(Daten);
        // written and read back as the wizard's open step reads a chosen file
        var stream = new MemoryStream();
        export.Save(stream, Provider.DATEV);
        stream.Position = 0;
        var read = new Schnittstelle("Buchhaltung", "BH");
        read.Load(stream, Provider.DATEV);
        return read;
    }

    static void Import(params Schnittstelle[] Files)
    {
        var importDo = typeof(DatevAustauschWizardViewModel).GetMethod("ImportDo", BindingFlags.NonPublic | BindingFlags.Instance)!;
        try
        {
            // the import step reads nothing of the wizard's page state, whose base constructor needs WPF
            importDo.Invoke(RuntimeHelpers.GetUninitializedObject(typeof(DatevAustauschWizardViewModel)), [Files]);
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException!;
        }
    }

    // The import books into the fiscal year that contains the header's start; a date in no year
    // is refused.
    [Theory]
    [InlineData("2026-03-31", 1)]
    [InlineData("2025-12-31", null)]
    public void The_fiscal_year_is_activated_by_a_date(string Date, int? Year)
    {
        using var database = new ConnectionManagerSqlite();
        SeedFiscalYear();

        if (Year == null)
            Assert.Throws<InvalidOperationException>(() => Manager.ActivateFiscalYear(DateTime.Parse(Date)));
        else
        {
            Manager.ActivateFiscalYear(DateTime.Parse(Date));
            Assert.Equal((Year.Value, 4, "1200"), (Manager.CurrentFiscalYear.ID, Manager.AccountLength, Manager.GetAccountNumber(1200)));
        }
    }

    // A DATEV file is imported into the fiscal year its header begins.
    [Fact]
    public void A_file_of_an_unknown_fiscal_year_is_refused()
    {
        using var database = new ConnectionManagerSqlite();
        SeedFiscalYear();

        var ex = Assert.Throws<Exception>(() => Import(LabelFile(new DateTime(2025, 1, 1), new SchnittstellenKontenbeschriftungen { Konto = 1300, Kontenbeschriftung = "Bank 3" })));
        Assert.Contains(new DateTime(2025, 1, 1).ToShortDateString(), ex.Message);
    }

    // Account labels: a new account takes the settings of the next lower one, a label overwrites
    // the existing one, an empty label keeps it.
    [Fact]
    public void Imported_account_labels_add_and_rename_accounts()
    {
        using var database = new ConnectionManagerSqlite();
        SeedFiscalYear();

        Import(LabelFile(WjBeginn,
            new SchnittstellenKontenbeschriftungen { Konto = 1205, Kontenbeschriftung = "Bank 2" },
            new SchnittstellenKontenbeschriftungen { Konto = 8400, Kontenbeschriftung = "Umsatzerlöse" },
            new SchnittstellenKontenbeschriftungen { Konto = 10001, Kontenbeschriftung = "" }));

        using var db = ConnectionManager.NewDataContext();
        var accounts = db.Konten.ToDictionary(k => k.Konto);
        Assert.Equal(("Bank 2", 9, true), (accounts[1205].Beschriftung, accounts[1205].FE, accounts[1205].IndividuelleBeschriftung));
        Assert.Equal("Umsatzerlöse", accounts[8400].Beschriftung);
        Assert.Equal("Kunde Muster", accounts[10001].Beschriftung);
    }

    // The year change (Jahreswechsel) copies the old year's evaluations with their entries into
    // the new year.
    [Fact]
    public async Task The_year_change_copies_each_evaluation_with_its_entries()
    {
        using var database = new ConnectionManagerSqlite();
        SeedFiscalYear();
        using (var db = ConnectionManager.NewDataContext())
        {
            var bwa = new KontenBWA { WirtschaftsjahreID = 1, Bezeichnung = "BWA Kurz", TechDaten = new TechDatenType() };
            bwa.Eintraege.Add(new KontenBWAEintraege { EintragNr = 1, Beschriftung = "Umsatzerlöse", KontoVon = 8000, KontoBis = 8999, SH = "H", TechDaten = new TechDatenType() });
            db.Add(bwa);
            db.SaveChanges();
        }

        // the query step reads nothing of the page, whose base constructor needs WPF
        var getOldData = typeof(KontenKostenstellenViewModel).GetMethod("GetOldDataFromWJ", BindingFlags.NonPublic | BindingFlags.Instance)!;
        var oldData = await (Task<(Konten[] Konten, Kostenstellen[] Kostenstellen, KontenBWA[] BWAs, SummenSaldenKonfig[] SummenSaldenKonfigs)>)getOldData.Invoke(RuntimeHelpers.GetUninitializedObject(typeof(KontenKostenstellenViewModel)), [1])!;

        Assert.Equal(["Umsatzerlöse"], Assert.Single(oldData.BWAs).Eintraege.Select(e => e.Beschriftung));
    }
}
