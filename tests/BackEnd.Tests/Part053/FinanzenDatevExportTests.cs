using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.DATEV;
using Priletra.life;
using Priletra.life.Content.Finanzen;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Finance: the DATEV exchange wizard's invoice export fills the booking batch of the numbered
/// invoices it loaded (ExportDo's FillExport; writing the file into the export library needs the
/// logged-in user and the program's database of MainModule, which needs WPF).
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class FinanzenDatevExportTests
{
    static readonly Steuerarten Voll = new() { ID = 1, Satz = 0.19, Kuerzel = "V" };
    static readonly Steuerarten Ermäßigt = new() { ID = 2, Satz = 0.07, Kuerzel = "E" };

    static Rechnungspositionen Position(decimal Preis, Steuerarten Steuer, int Konto, RechnungspositionArten Art = RechnungspositionArten.Produkt) =>
        new() { Art = (int)Art, Preis = Preis, Konto = Konto, SteuerartID = Steuer.ID, Steuerart = Steuer, MwSt = Steuer.Satz, TechDaten = new TechDatenType() };

    static Rechnungen Invoice(int ID, int? ReNr) => new()
    {
        ID = ID, ReNr = ReNr, Art = (int)RechnungArten.Rechnung, DebitorNr = 10001, DatumRe = new DateTime(2026, 3, 2), Bezeichnung = "Kurs", Kalkulationsmodus = (int)Kalkulationsmodi.Brutto,
        Positionen = [Position(119m, Voll, 8400), Position(0m, Voll, 8400, RechnungspositionArten.Textposition), Position(107m, Ermäßigt, 8300)]
    };

    [Fact]
    public void A_numbered_gross_invoice_is_booked_at_its_gross_and_a_draft_is_left_out()
    {
        using var database = new ConnectionManagerSqlite();
        // the acronym the login sets, written into what is saved
        CommonValueTypeBase.UserAcronym = "BH";
        using (var db = ConnectionManager.NewDataContext())
        {
            db.Add(new Standardkontenrahmen { ID = 3, Bezeichnung = "SKR 03", Kuerzel = "SKR03", Gültigkeit = new ZeitraumType() });
            db.Add(new Wirtschaftsjahre { ID = 1, MandantID = 0, KontenrahmenID = 3, Bezeichnung = "2026", WKZ = "EUR", LängeSachkonten = 4, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)), TechDaten = new TechDatenType(), KontobereichDebitoren = new(), KontobereichKreditoren = new() });
            db.SaveChanges();
        }
        BookingManager.GetInstance().InitializeFiscalYearsAsync().GetAwaiter().GetResult();
        BookingManager.GetInstance().ActivateFiscalYear(new DateTime(2026, 3, 2));
        // the export step reads only the wizard's choices, whose page state needs WPF
        var wizard = (DatevAustauschWizardViewModel)RuntimeHelpers.GetUninitializedObject(typeof(DatevAustauschWizardViewModel));
        (wizard.Modus, wizard.Exportzeitraum) = (DatevAustauschWizardModi.ExportRechnungen, new ZeitraumType(null, new DateTime(2026, 3, 31)));
        var file = new Schnittstelle("Buchhaltung", "BH");

        var exported = (Rechnungen[])typeof(DatevAustauschWizardViewModel).GetMethod("FillExport", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(wizard, [file, new[] { Invoice(1, 1000), Invoice(2, null) }])!;

        Assert.Equal([1], exported.Select(y => y.ID));
        Assert.Equal([(119m, 8400, SollHaben.S, "1000"), (107m, 8300, SollHaben.S, "1000")],
            file.Daten.Cast<SchnittstellenBuchungsdaten>().Select(y => (y.Umsatz, y.Gegenkonto, y.SHKennzeichen, y.Belegfeld1)));
    }
}
