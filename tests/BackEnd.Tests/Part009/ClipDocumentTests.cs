using Priletra.clip.Common;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Models;
using Priletra.clip.ViewModels;
using s2industries.ZUGFeRD;

namespace BackEnd.Tests.Part009;

/// <summary>
/// Priletra.clip's document jobs as far as they run without WPF: a document processor ends every successful load by
/// handing its document to the UI dispatcher (CloseDoc), and the manipulations take their folder from MainController,
/// which reads the App's settings; those paths need Windows. What runs here: the attachment lookup, the listing of a
/// dropped archive, the refusal of a file the Word loader cannot read, and the e-invoice view of a ZUGFeRD invoice.
/// </summary>
public class ClipDocumentTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("clip").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    /// <summary>An archive loader whose temp folder is given (the program takes it from MainController).</summary>
    private sealed class ArchiveLoader : ArchiveProcessor
    {
        public ArchiveLoader(string tempDirectory) => TempDirectoryPath = tempDirectory;
    }

    /// <summary>A PDF loader whose temp folder is given (the program takes it from MainController).</summary>
    private sealed class PdfLoader : PdfDocument
    {
        public PdfLoader(string tempDirectory) => TempDirectoryPath = tempDirectory;
    }

    /// <summary>A Word loader whose temp folder is given (the program takes it from MainController).</summary>
    private sealed class WordLoader : WordDocument
    {
        public WordLoader(string tempDirectory) => TempDirectoryPath = tempDirectory;
    }

    [Fact]
    public void EmbeddedFiles_AreFoundByTheirObjectNumber()
    {
        string path = Path.Combine(dir, "with-attachment.pdf");
        using (var doc = new Aspose.Pdf.Document())
        {
            doc.Pages.Add();
            doc.EmbeddedFiles.Add(new Aspose.Pdf.FileSpecification(new MemoryStream("Hallo"u8.ToArray()), "note.txt"));
            doc.Save(path);
        }

        using var reopened = new Aspose.Pdf.Document(path);
        var byId = reopened.EmbeddedFiles.GetObjIdValues();

        var (id, spec) = Assert.Single(byId!);
        Assert.True(id > 0);
        Assert.Equal("note.txt", spec.Name);
        using var reader = new StreamReader(spec.Contents);
        Assert.Equal("Hallo", reader.ReadToEnd());
    }

    [Fact]
    public async Task ADroppedZip_IsListedAsATreeWithItsSizes()
    {
        var zip = new MemoryStream();
        using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
        {
            foreach (var (name, size) in new[] { ("Belege/rechnung.pdf", 300), ("notiz.txt", 40) })
            {
                using var entry = archive.CreateEntry(name).Open();
                entry.Write(new byte[size]);
            }
        }
        zip.Position = 0;
        var loader = new ArchiveLoader(dir);
        loader.SetFileData(new VirtualFileDataObject.FileData { Name = "belege.zip", Data = zip });

        await loader.InitAsync();
        var tree = loader.CreateTree().ToArray();

        Assert.Equal(LoadErrorEnum.None, loader.LoadError);
        var root = Assert.IsType<ArchiveProcessor.TreeDirectory>(tree[0]);
        Assert.Equal("belege.zip", root.Name);
        var files = tree.OfType<ArchiveProcessor.TreeFile>().ToArray();
        Assert.Equal(["Belege/", ""], files.Select(x => x.ParentFullName));
        Assert.Equal(["rechnung.pdf", "notiz.txt"], files.Select(x => x.Name));
        Assert.Equal(["pdf", "txt"], files.Select(x => x.Extension));
        Assert.Equal(340UL, loader.UnCompressedSize);
    }

    [Fact]
    public async Task AWordFileThatIsNone_IsRefusedAsWrongFormat()
    {
        var loader = new WordLoader(dir); // not disposed: disposing hands the document to the UI dispatcher
        loader.SetFileData(new VirtualFileDataObject.FileData { Name = "brief.doc", Data = new MemoryStream("plain text, no document"u8.ToArray()) });

        await loader.InitAsync(false);

        Assert.Equal(LoadErrorEnum.WrongFormat, loader.LoadError);
        Assert.Equal("brief", loader.Filename);
    }

    [Fact]
    public async Task APdfFileThatIsNone_IsRefusedAsWrongFormat()
    {
        var loader = new PdfLoader(dir);
        loader.SetFileData(new VirtualFileDataObject.FileData { Name = "rechnung.pdf", Data = new MemoryStream("plain text, no document"u8.ToArray()) });

        await loader.InitAsync(false);

        Assert.Equal(LoadErrorEnum.WrongFormat, loader.LoadError);
    }

    [Fact]
    public async Task APreviewThatFails_DoesNotHoldUpTheNextOne()
    {
        var loader = new PdfLoader(dir);
        File.WriteAllText(loader.SetTempFile("kaputt.pdf"), "plain text, no document");

        await Assert.ThrowsAnyAsync<Aspose.Pdf.InvalidFileFormatException>(loader.CreatePreviewAsnyc);
        // the second request waits for the first one; it fails the same way instead of waiting for ever
        await Assert.ThrowsAnyAsync<Aspose.Pdf.InvalidFileFormatException>(() => loader.CreatePreviewAsnyc().WaitAsync(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public void InvoiceView_ShowsAnInvoiceReadFromItsXml()
    {
        var invoice = InvoiceDescriptor.CreateInvoice("R-2026-17", new DateTime(2026, 12, 1), CurrencyCodes.EUR);
        var xml = new MemoryStream();
        invoice.Save(xml, ZUGFeRDVersion.Version23, Profile.Comfort);
        xml.Position = 0;

        var view = new InvoiceDescriptorViewModel(InvoiceDescriptor.Load(xml));
        // the loaders read the version from the same stream after Load (setting it on the view needs WPF's dispatcher)
        var version = InvoiceDescriptor.GetVersion(xml);

        Assert.Equal(ZUGFeRDVersion.Version23, version);
        Assert.Equal("R-2026-17", view.Rechnungsnummer);
        Assert.Equal(new DateTime(2026, 12, 1), view.Rechnungsdatum);
        Assert.Equal("ZUGFeRD_Comfort", view.FormattedVersion.Format);
    }

    [Fact]
    public void InvoiceView_ShowsTheDebitAccountOnlyForADirectDebit()
    {
        static InvoiceDescriptor Invoice(PaymentMeansTypeCodes paymentMeans)
        {
            var invoice = InvoiceDescriptor.CreateInvoice("R-2026-18", new DateTime(2026, 12, 2), CurrencyCodes.EUR);
            invoice.AddSellerTaxRegistration("DE123456789", TaxRegistrationSchemeID.VA);
            invoice.SetPaymentMeans(paymentMeans, "", "DE98ZZZ09999999999", "MANDAT-7");
            invoice.AddDebitorFinancialAccount("DE02120300000000202051", "BYLADEM1001");
            return invoice;
        }

        var debit = new InvoiceDescriptorViewModel(Invoice(PaymentMeansTypeCodes.SEPADirectDebit));
        var transfer = new InvoiceDescriptorViewModel(Invoice(PaymentMeansTypeCodes.SEPACreditTransfer));

        Assert.Equal("DE123456789", debit.UStIdNr);
        Assert.Equal(PaymentMeansTypeCodes.SEPADirectDebit, debit.Bezahlverfahren);
        Assert.Equal("DE02120300000000202051", debit.Bankkonto?.IBAN);
        Assert.Equal("DE98ZZZ09999999999", debit.Bankkonto?.GläubigerID);
        Assert.Equal("MANDAT-7", debit.Bankkonto?.Bemerkungen);
        Assert.Null(transfer.Bankkonto);
    }
}
