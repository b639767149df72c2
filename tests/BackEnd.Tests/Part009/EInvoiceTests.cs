/*
 * Runs the e-invoice loader end to end against a local data access server. Each test builds or
 * supplies an XML stream, hands it to the loader as a dropped file, awaits InitAsync, and then
 * checks the load error, the rendered HTML preview and the validation result. The constructor
 * points RALDERO_URL_DATA at the server and sets the shared user agent, so the class sits in a
 * collection, and xUnit does not run tests of one collection in parallel. Dispose clears the
 * variable, stops the server and deletes the temp folder.
 */
using BackEnd.Tests.Part049;
using Priletra.clip.Common;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Models;
using Raldero.connect.core;
using s2industries.ZUGFeRD;

namespace BackEnd.Tests.Part009;

/// <summary>
/// An e-invoice XML taken into Priletra.clip: its preview and validation come from the data access server
/// (stubs/DataAccessService, which RALDERO_URL_DATA points the client at); the invoice is written with the ZUGFeRD
/// stand-in.
/// </summary>
[Collection("connect.core statics")]
public sealed class EInvoiceTests : IDisposable
{
    private readonly StandIn server = new("DataAccessService.dll");
    /// <summary>
    /// Each test instance gets its own folder, handed to every loader as its temp directory and
    /// deleted recursively in Dispose.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("clip").FullName;

    public EInvoiceTests()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", server.Url);
        WebProxyHandler.UserAgent = "Tests/1.0";
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);
        server.Dispose();
        Directory.Delete(dir, true);
    }

    /// <summary>The loader with its temp folder given (the program takes it from MainController).</summary>
    private sealed class InvoiceLoader : eInvoiceXmlProcessor
    {
        public InvoiceLoader(string tempDirectory) => TempDirectoryPath = tempDirectory;
    }

    private InvoiceLoader Dropped(Stream xml)
    {
        var loader = new InvoiceLoader(dir);
        // The stream is passed as it stands, so callers must rewind it first, as Invoice does, or
        // the loader would read from its end.
        loader.SetFileData(new VirtualFileDataObject.FileData { Name = "rechnung.xml", Data = xml });
        return loader;
    }

    private static MemoryStream Invoice(string buyer)
    {
        var invoice = InvoiceDescriptor.CreateInvoice("R-2026-19", new DateTime(2026, 12, 3), CurrencyCodes.EUR);
        invoice.Seller = new Party { Name = "Bildungswerk Nord GmbH" };
        // A null buyer leaves the Buyer party out entirely, which the validation reports as rule
        // BR-07 in the second test.
        invoice.Buyer = buyer == null ? null : new Party { Name = buyer };
        invoice.SetTotals(grandTotalAmount: 119m);
        var xml = new MemoryStream();
        // Written in the Comfort profile of version 2.3; writing leaves the stream at its end, so
        // Position is reset for the reader.
        invoice.Save(xml, ZUGFeRDVersion.Version23, Profile.Comfort);
        xml.Position = 0;
        return xml;
    }

    [Fact]
    public async Task ACompleteInvoice_IsPreviewedAndAccepted()
    {
        var loader = Dropped(Invoice("Kunde AG"));

        await loader.InitAsync();

        Assert.Equal(LoadErrorEnum.None, loader.LoadError);
        Assert.Contains("R-2026-19", File.ReadAllText(loader.HtmlPath));
        Assert.True(await loader.InvoiceValidationAsync());
        Assert.False(loader.HasValidationWarning);
    }

    [Fact]
    public async Task AnInvoiceWithoutBuyer_IsRejectedByTheValidation()
    {
        var loader = Dropped(Invoice(null));

        await loader.InitAsync();

        // True here means the validation ran, not that the invoice passed; a broken rule shows up
        // as HasValidationWarning and in the validation HTML file.
        Assert.True(await loader.InvoiceValidationAsync());
        Assert.True(loader.HasValidationWarning);
        Assert.Contains("BR-07", File.ReadAllText(loader.ValidationHtmlFilePath));
    }

    [Fact]
    public async Task XmlThatIsNoInvoice_IsRefusedAsWrongFormat()
    {
        // Well-formed XML that is not an invoice, so loading stops with WrongFormat and the
        // error's Format holds the preview format error key.
        var loader = Dropped(new MemoryStream("<note>kein Beleg</note>"u8.ToArray()));

        await loader.InitAsync();

        Assert.Equal(LoadErrorEnum.WrongFormat, loader.LoadError);
        Assert.Equal("eInvoicePreviewErrorFormat", loader.LastError.Format);
    }
}
