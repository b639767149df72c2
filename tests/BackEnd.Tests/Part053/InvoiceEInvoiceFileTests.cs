using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Invoicing;
using Raldero.Types.Enums;
using s2industries.ZUGFeRD;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Invoicing and the receipt import: the e-invoice file of an invoice, written in the version,
/// profile and format its InvoiceModel gives, is read by the receipt import (Belegimport) and
/// becomes the positions it books. The descriptor is laid out as CreateInvoiceFromXmlDocument lays
/// it out. That method and GenerateXmlFile log through Log and read the list cache, which need
/// MainModule and the WPF application's settings, and the import's wizard pages need WPF, so the
/// import's steps are called on their own.
/// </summary>
public class InvoiceEInvoiceFileTests
{
    static T Call<T>(object Target, string Method, params object[] Args)
    {
        try
        {
            return (T)Target.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(Target, Args)!;
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException!;
        }
    }

    // the import steps read no state of their wizard page
    static readonly ProcessImportFilesViewModel Import = (ProcessImportFilesViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ProcessImportFilesViewModel));

    [Fact]
    public void The_e_invoice_file_of_an_invoice_with_two_positions_is_read_by_the_receipt_import()
    {
        var invoice = InvoiceDescriptor.CreateInvoice("1000", new DateTime(2026, 12, 1), CurrencyCodes.EUR);
        invoice.Type = InvoiceType.Invoice;
        invoice.AddTradeLineItem("1", "Beratung", "Dezember", QuantityCodes.C62, 1, 100m, 100m, 1m, 100m, TaxTypes.VAT, TaxCategoryCodes.S, 19m);
        invoice.AddTradeLineItem("2", "Fachbuch", null, QuantityCodes.C62, 1, 25m, 25m, 2m, 50m, TaxTypes.VAT, TaxCategoryCodes.S, 7m);
        invoice.SetTotals(lineTotalAmount: 150m, taxBasisAmount: 150m, taxTotalAmount: 22.50m, grandTotalAmount: 172.50m, duePayableAmount: 172.50m);
        var file = Path.Combine(Path.GetTempPath(), $"einvoice-{Guid.NewGuid():N}.xml");
        try
        {
            // written as InvoiceManager.GenerateXmlFile writes it, in the model's version, profile and format
            var written = new InvoiceModel(invoice, RechnungenSchnittstellenArt.XRechnung);
            using (var output = File.Create(file))
                written.inv.Save(output, written.Version, written.Profile, written.Format);

            using var stream = File.OpenRead(file);
            var read = Call<InvoiceDescriptor>(Import, "ImportFile", stream);
            var model = new InvoiceModel(read, file, stream, "text/xml");
            var positions = Call<List<Rechnungspositionen>>(Import, "CreatePositionList", read.TradeLineItems);

            Assert.Equal(("1000", new DateTime(2026, 12, 1), InvoiceType.Invoice), (read.InvoiceNo, read.InvoiceDate!.Value, read.Type));
            Assert.Equal((172.50m, 22.50m), (read.GrandTotalAmount, read.TaxTotalAmount));
            // an XRechnung is written in the basic profile, which the import takes as entered by hand
            Assert.Equal((Profile.Basic, RechnungenSchnittstellenArt.ErpManuell), (read.Profile, model.InterfaceType));
            Assert.Equal([(1, "Beratung", "Dezember", 1d, 100m, 0.19), (2, "Fachbuch", "", 2d, 25m, 0.07)],
                positions.Select(p => (p.PositionsNr!.Value, p.Bezeichnung, p.Positionstext, p.Anzahl!.Value, p.Einzelpreis!.Value, p.MwSt!.Value)));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // A ZUGFeRD invoice set to the Comfort or the Extended profile is written in that profile,
    // and the receipt import loads a file in it.
    [Theory]
    [InlineData(RechnungenSchnittstellenArt.Comfort, Profile.Comfort)]
    [InlineData(RechnungenSchnittstellenArt.Extended, Profile.Extended)]
    public void A_ZUGFeRD_invoice_is_written_in_its_profile_and_loaded_by_the_receipt_import(RechnungenSchnittstellenArt Flag, Profile Expected)
    {
        var invoice = InvoiceDescriptor.CreateInvoice("1001", new DateTime(2026, 12, 1), CurrencyCodes.EUR);
        invoice.AddTradeLineItem("1", "Beratung", null, QuantityCodes.C62, 1, 100m, 100m, 1m, 100m, TaxTypes.VAT, TaxCategoryCodes.S, 19m);
        var file = Path.Combine(Path.GetTempPath(), $"einvoice-{Guid.NewGuid():N}.xml");
        try
        {
            var written = new InvoiceModel(invoice, RechnungenSchnittstellenArt.ZugFeRD | Flag);
            using (var output = File.Create(file))
                written.inv.Save(output, written.Version, written.Profile, written.Format);

            using var stream = File.OpenRead(file);
            var read = Call<InvoiceDescriptor>(Import, "ImportFile", stream);
            var model = new InvoiceModel(read, file, stream, "text/xml");

            Assert.Equal((Expected, Expected), (written.Profile, model.inv.Profile));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // A line name longer than a position's 200 characters is cut with an ellipsis and goes on in
    // the position text, before the line's description.
    [Fact]
    public void A_long_line_name_goes_on_in_the_position_text()
    {
        var name = new string('A', 150) + new string('B', 100);
        var line = new TradeLineItem { Name = name, Description = "Details", BilledQuantity = 1m, TaxPercent = 19m };

        var position = Assert.Single(Call<List<Rechnungspositionen>>(Import, "CreatePositionList", new List<TradeLineItem> { line }));

        Assert.Equal(name[..199] + "…", position.Bezeichnung);
        Assert.Equal("…" + name[199..] + "\nDetails", position.Positionstext);
    }
}
