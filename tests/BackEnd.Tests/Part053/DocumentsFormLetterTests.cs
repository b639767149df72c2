/*
 * Seeds two participants and builds one Word letter for each by running the template text through
 * Tokenizer. The letters are then combined through WordDocument.MergeDocuments: the first is
 * appended straight to the internal document and the second is passed as a saved DOCX stream. The
 * merged file is written to a temp path and read back. The test checks that both letters appear in
 * recipient order, that no token is left and that the merge closed the stream. Tokenizer needs
 * TokenizerStatics.Init and its NewDataContext factory set before any ReplaceTokens call.
 */
using System.Runtime.CompilerServices;
using Aspose.Words;
using BackEnd.Tests.Part007;
using Priletra.life;
using Priletra.life.Documents;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Letters: a template's #tokens are filled by 007 for each participant, and the letters are merged
/// into one Word document in the order of the recipients. WordDocument's constructor reads
/// MainModule (WPF), so the document is taken without it; the merge and the save are its own code.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class DocumentsFormLetterTests
{
    private const string Template = "Liebe(r) #Sd.Name.Vorname #Sd.Name.Nachname, Ihr Kurs beginnt am Montag.";

    private static int[] SeedParticipants()
    {
        using var db = ConnectionManager.NewDataContext();
        db.UserAcronym = "ABC";
        var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
        var anna = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
        var ben = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "Ben", Nachname = "Koch" } };
        db.AddRange(anna, ben);
        db.SaveChanges();
        return [anna.ID, ben.ID];
    }

    /// <summary>
    /// Makes a one-paragraph document and puts the filled template into a single run. EnsureMinimum
    /// creates the section, body and paragraph that the cast to Paragraph depends on.
    /// </summary>
    private static async Task<Document> Letter(int PersonId)
    {
        var letter = new Document();
        letter.EnsureMinimum();
        var text = await new Tokenizer(PersonId, ReferenceType.Person).ReplaceTokens(Template);
        ((Paragraph)letter.FirstSection.Body.FirstChild).AppendChild(new Run(letter, text));
        return letter;
    }

    [Fact]
    public async Task A_form_letter_for_two_participants_is_filled_merged_and_saved_as_docx()
    {
        using var database = new ConnectionManagerSqlite();
        TokenizerStatics.Init();
        Tokenizer.NewDataContext = () => ConnectionManager.NewDataContext("InitializeTokenizer");
        var ids = SeedParticipants();
        var formLetter = (WordDocument)RuntimeHelpers.GetUninitializedObject(typeof(WordDocument));
        // Gives the internal document its first section before the first letter is appended to it.
        formLetter.InternalDocument.EnsureMinimum();
        formLetter.InternalDocument.AppendDocument(await Letter(ids[0]), ImportFormatMode.KeepSourceFormatting);
        var second = new MemoryStream();
        (await Letter(ids[1])).Save(second, SaveFormat.Docx);

        // The second letter arrives only as a stream; the last assertion expects MergeDocuments to
        // have closed that stream.
        formLetter.MergeDocuments([second], true);
        var path = Path.Combine(Path.GetTempPath(), $"Serienbrief-{Guid.NewGuid():N}.docx");
        formLetter.InternalDocument.Save(path, SaveFormat.Docx);

        // The saved file is read back, so the checks cover what was actually written, not the
        // in-memory document.
        var text = new Document(path).Range.Text;
        File.Delete(path);
        var anna = text.IndexOf("Liebe(r) Anna Berg, Ihr Kurs beginnt am Montag.");
        var ben = text.IndexOf("Liebe(r) Ben Koch, Ihr Kurs beginnt am Montag.");
        // Anna must be found and Ben must come after her, matching the order in which the letters
        // were added; the whole text is the failure message.
        Assert.True(anna >= 0 && ben > anna, text);
        // No "#Sd" left means every token in both letters was replaced.
        Assert.DoesNotContain("#Sd", text);
        Assert.False(second.CanRead);
    }
}
