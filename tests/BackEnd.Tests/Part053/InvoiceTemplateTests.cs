/*
 * The first test seeds two fiscal years with the same dates for clients 5 and 0, each with its own
 * revenue account 8400, plus two tax rates. It calls the private price step of TemplateProcessor
 * by reflection on an invoice with one product line and one manual line, and checks the new price
 * and the tax rate of the product line. The second test checks that GetCustomerDbs returns a
 * database only once when two conditions of a contract name it.
 */
using System.Reflection;
using Priletra.life;
using Priletra.life.Content.Faktura;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Invoicing: a template's invoice takes the product prices valid on the reference date
/// (TemplateProcessor.ProcessCore's price step; copying the template goes through its
/// InvoiceViewModel, which needs WPF). Logged out, the client id is 0.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class InvoiceTemplateTests
{
    /// <summary>
    /// Falls in 2026, so product 11, valid from 2026-01-01, applies instead of product 10, which
    /// ended on 2025-12-31.
    /// </summary>
    static readonly DateTime Rechnungsdatum = new(2026, 3, 2);

    /// <summary>
    /// A fiscal year for the given client covering all of 2026; both seeded years share these dates
    /// and differ only in id and client.
    /// </summary>
    static Wirtschaftsjahre Jahr(int ID, int MandantID) => new()
    {
        ID = ID, MandantID = MandantID, KontenrahmenID = 3, Bezeichnung = "2026", WKZ = "EUR", LängeSachkonten = 4, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)),
        TechDaten = new TechDatenType(), KontobereichDebitoren = new(), KontobereichKreditoren = new()
    };

    /// <summary>
    /// Account 8400 of the given year; the two seeded accounts differ only in their year and FE.
    /// </summary>
    static Konten Erlöse(int Wirtschaftsjahr, int FE) => new()
    {
        WirtschaftsjahrID = Wirtschaftsjahr, Konto = 8400, Beschriftung = "Erlöse", Kontoart = 1, FE = FE, Zusatzfunktion = "", BUSchluessel = "", Kontenzweck = "", TechDaten = new TechDatenType()
    };

    static Steuerarten Steuer(int ID, double Satz) => new() { ID = ID, Bezeichnung = $"{Satz:P0}", Kuerzel = $"{ID}", Satz = Satz, Funktion = (int)Steuerart.Normal, Gueltigkeit = new ZeitraumType(), TechDaten = new TechDatenType() };

    /// <summary>
    /// Passing Original marks the product as a change of that product; here product 11 is the
    /// change of product 10.
    /// </summary>
    static Produkte Produkt(int ID, decimal Preis, ZeitraumType Gültigkeit, int? Original = null) => new()
    {
        ID = ID, ProduktNr = "K1", Bezeichnung = "Kurs", Preis = Preis, Erlöskonto = 8400, Gültigkeit = Gültigkeit, IstÄnderung = Original != null, OriginalProduktID = Original, TechDaten = new TechDatenType()
    };

    [Fact]
    public void A_template_invoice_takes_the_new_price_into_its_line_total_and_the_clients_tax()
    {
        using var database = new ConnectionManagerSqlite();
        // the acronym the login sets, written into what is saved
        CommonValueTypeBase.UserAcronym = "BH";
        using var db = ConnectionManager.NewDataContext();
        // another client's fiscal year of the same dates comes first; its account would give 7 %
        db.AddRange(Jahr(1, 5), Jahr(2, 0), Erlöse(1, 70), Erlöse(2, 190), Steuer(1, 0.19), Steuer(2, 0.07));
        db.SaveChanges();
        var produkte = new[] { Produkt(10, 50m, new ZeitraumType(null, new DateTime(2025, 12, 31))), Produkt(11, 60m, new ZeitraumType(new DateTime(2026, 1, 1), null), Original: 10) };
        var invoice = new Rechnungen
        {
            Positionen =
            [
                new() { Art = (int)RechnungspositionArten.Produkt, ProduktID = 10, Anzahl = 2, Einzelpreis = 50m, Rabatt = 0.1, Preis = 90m, TechDaten = new TechDatenType() },
                new() { Art = (int)RechnungspositionArten.Manuell, Anzahl = 1, Einzelpreis = 20m, Preis = 20m, TechDaten = new TechDatenType() },
            ]
        };

        // The step is private, so it is found by reflection, and the Task it returns is waited on
        // synchronously.
        var step = typeof(TemplateProcessor).GetMethod("ApplyProductPricesAsync", BindingFlags.NonPublic | BindingFlags.Instance)!;
        ((Task)step.Invoke(new TemplateProcessor(), [db, invoice, Rechnungsdatum, Rechnungsdatum, produkte])!).GetAwaiter().GetResult();

        // Traced: the product line moves from product 10 to its change 11 at 60; 2 × 60 = 120,
        // less the 10 % discount, gives 108. It takes 0.19 from client 0's year, since the
        // logged-out client id is 0. The manual line keeps 20 and gets no rate.
        Assert.Equal([(60m, 108m, 0.19), (20m, 20m, (double?)null)], invoice.Positionen.Select(y => (y.Einzelpreis!.Value, y.Preis!.Value, y.MwSt)));
    }

    [Fact]
    public void A_database_named_by_two_conditions_of_a_contract_is_billed_once()
    {
        var datenbank = new PriletraVerträgeDatenbanken { ID = 7, VertragsNr = 100, Bezeichnung = "Kunde", DbName = "4711-LIFE", Status = 1, TechDaten = new TechDatenType() };
        // one condition for the database, one for a client in it: both name the same database
        var bedingungen = new[]
        {
            new PriletraVerträgeBedingungen { ID = 1, DatenbankID = 7, Datenbank = datenbank, TechDaten = new TechDatenType() },
            new PriletraVerträgeBedingungen { ID = 2, DatenbankID = 7, MandantID = 3, Datenbank = datenbank, TechDaten = new TechDatenType() },
        };

        // Both conditions carry DatenbankID 7, the second also a client id.
        var dbs = TemplateProcessor.GetCustomerDbs(new Verträge { VertragsNr = 100 }, bedingungen).ToArray();

        // Database 7 appears once, paired with condition 1, the first condition that names it.
        Assert.Equal([(7, 1)], dbs.Select(x => (x.Db.ID, x.Bedingung.ID)));
    }
}
