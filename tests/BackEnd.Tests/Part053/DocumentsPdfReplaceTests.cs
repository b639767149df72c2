/*
 * Builds a one-page PDF with PdfPig holding two lines with placeholders, opens it with Aspose.Pdf
 * and replaces one placeholder through SearchReplaceHelper. It then saves the file to memory and
 * reads the page's words back with PdfPig.
 */
using Priletra.life.Documents;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Letters from PDF templates: the placeholders on a page are replaced by their values (SearchReplaceHelper) and the
/// saved file shows the values.
/// </summary>
public class DocumentsPdfReplaceTests
{
    [Fact]
    public void A_placeholder_on_the_page_is_replaced_in_the_saved_file()
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        var page = builder.AddPage(PageSize.A4);
        page.AddText("Sehr geehrte #Tn.Name#,", 12, new PdfPoint(50, 700), font);
        page.AddText("Ihr Kurs beginnt am #Kurs.Beginn#.", 12, new PdfPoint(50, 680), font);
        using var template = new Aspose.Pdf.Document(new MemoryStream(builder.Build()));

        // Only #Tn.Name# is replaced, so the second placeholder must come through unchanged.
        SearchReplaceHelper.ReplaceTextInDocument(template, "#Tn.Name#", "Frau Berg");
        var saved = new MemoryStream();
        template.Save(saved);

        using var letter = UglyToad.PdfPig.PdfDocument.Open(saved.ToArray());
        var text = string.Join(" ", letter.GetPage(1).GetWords().Select(w => w.Text));
        // Words are joined with spaces, so the break between the two lines reads as a single
        // space.
        Assert.Equal("Sehr geehrte Frau Berg, Ihr Kurs beginnt am #Kurs.Beginn#.", text);
    }
}
