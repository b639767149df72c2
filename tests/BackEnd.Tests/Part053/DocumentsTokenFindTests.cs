/*
 * Runs Aspose.Words' Replace with a TokenOnlyFindCallback over a paragraph in which one token is
 * split across two runs. It checks that the callback groups the places found by token text and
 * that the document text stays the same.
 */
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Replacing;
using Priletra.life.Documents;

namespace BackEnd.Tests.Part053;

public class DocumentsTokenFindTests
{
    // Letters: the #tokens of a Word template are collected before 007 fills them; collecting changes nothing.
    [Fact]
    public void TokenSearch_GroupsEachTokensPlaces_AndLeavesTheTemplateAsItIs()
    {
        var doc = new Document();
        doc.EnsureMinimum();
        var paragraph = (Paragraph)doc.FirstChild;
        paragraph.AppendChild(new Run(doc, "Sehr geehrte #Tn.Name#, Ihr Kurs #Auftrag."));
        paragraph.AppendChild(new Run(doc, "Name# beginnt. Gruß an #Tn.Name#"));
        var callback = new TokenOnlyFindCallback();

        // The pattern matches letters and dots between two #; an empty replacement would erase
        // every match, so the unchanged text shows the callback skips replacing.
        doc.Range.Replace(new Regex("#[A-Za-z.]+#"), "", new FindReplaceOptions { ReplacingCallback = callback });

        Assert.Equal(2, callback.Results["#Tn.Name#"].Count);
        // #Auftrag.Name# is found once although its text spans the end of the first run and the
        // start of the second.
        Assert.Single(callback.Results["#Auftrag.Name#"]);
        Assert.Equal("Sehr geehrte #Tn.Name#, Ihr Kurs #Auftrag.Name# beginnt. Gruß an #Tn.Name#", doc.Range.Text.Trim());
    }
}
