using System.Reflection;
using System.Text.RegularExpressions;
using BackEnd.Tests.Part007;
using BackEnd.Tests.Part050;
using Priletra.life.data;
using Raldero.Components.RichEdit;
using Raldero.Tokens;

namespace BackEnd.Tests.Part004;

// The token editor colours the argument list of a placeholder function, e.g. ("Name") in #Eingabe("Name"). The
// document stand-in finds nothing, so the service's own pattern is read and run over the text.
[Collection("tokenizer statics")]
public class TokenizerSyntaxHighlightTests
{
    public TokenizerSyntaxHighlightTests() => TokenizerStatics.Init();

    [Fact]
    public void ArgumentListsInsideTheTextAreFound()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var service = new TokenizerSyntaxHighlightService(null, new Tokenizer());
        var pattern = (Regex)typeof(TokenizerSyntaxHighlightService).GetField("_quotedString", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(service)!;

        var lists = pattern.Matches("Beginn: #Eingabe(\"Beginn\") am #Datum(\"TT.MM.JJJJ\")").Select(m => m.Value);

        Assert.Equal(["(\"Beginn\")", "(\"TT.MM.JJJJ\")"], lists);
    }
}
