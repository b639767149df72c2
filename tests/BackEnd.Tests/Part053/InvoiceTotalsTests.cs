using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part053;

public class InvoiceTotalsTests
{
    static readonly Steuerarten Voll = new() { ID = 1, Satz = 0.19, Kuerzel = "V" };
    static readonly Steuerarten Ermaessigt = new() { ID = 2, Satz = 0.07, Kuerzel = "E" };

    static Rechnungspositionen Position(decimal preis, Steuerarten steuer, RechnungspositionArten art = RechnungspositionArten.Produkt, bool geloescht = false)
        => new() { Art = (int)art, Preis = preis, SteuerartID = steuer.ID, Steuerart = steuer, TechDaten = new TechDatenType { Geloescht = geloescht } };

    static (decimal Brutto, decimal Netto, decimal MwSt, List<SimpleVAT> Steuern) Calculate(Kalkulationsmodi mode, params Rechnungspositionen[] positionen)
    {
        var steuern = new List<SimpleVAT>();
        decimal brutto = 0, netto = 0, mwst = 0;
        InvoiceManager.Instance.CalculatePositions(new Rechnungen { Kalkulationsmodus = (int)mode, Positionen = [.. positionen] }, steuern, ref brutto, ref netto, ref mwst);
        return (brutto, netto, mwst, steuern);
    }

    // Invoicing: an invoice with two positions at two rates gets its net, tax per rate and gross totals.
    [Fact]
    public void NetInvoice_WithTwoPositions_GetsTaxPerRateAndTotals()
    {
        var r = Calculate(Kalkulationsmodi.Netto, Position(100m, Voll), Position(50m, Ermaessigt));

        Assert.Equal((172.50m, 150m, 22.50m), (r.Brutto, r.Netto, r.MwSt));
        Assert.Equal(new[] { ("V", 100m, 19m), ("E", 50m, 3.50m) }, r.Steuern.ConvertAll(s => (s.Kürzel, s.Netto, s.Summe)));
    }

    // Gross prices are split into net and tax; text and deleted lines add nothing.
    [Fact]
    public void GrossInvoice_SplitsThePrice_AndSkipsTextAndDeletedLines()
    {
        var r = Calculate(Kalkulationsmodi.Brutto, Position(119m, Voll), Position(10m, Voll, RechnungspositionArten.Textposition), Position(500m, Voll, geloescht: true));

        Assert.Equal((119m, 100m, 19m), (r.Brutto, r.Netto, r.MwSt));
    }

    // A position whose tax type was deleted (its data not loaded) stops the calculation.
    [Fact]
    public void PositionWithoutLoadedTaxType_Throws()
    {
        var p = Position(100m, Voll);
        p.Steuerart = null;

        Assert.Throws<InvalidOperationException>(() => Calculate(Kalkulationsmodi.Netto, p));
    }
}
