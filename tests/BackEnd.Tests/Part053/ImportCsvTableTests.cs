using System.Linq;
using Priletra.life.Import.Csv;

namespace BackEnd.Tests.Part053;

public class ImportCsvTableTests
{
    // Import: the header line of a .csv names the columns the fields are mapped to; one blank header name numbers them all.
    [Theory]
    [InlineData("Name;Vorname;Ort", "Name|Vorname|Ort")]
    [InlineData("Name;;Ort", "Spalte: 0|Spalte: 1|Spalte: 2")]
    public void HeaderRow_NamesTheColumns_OrNumbersThemWhenOneIsBlank(string header, string expected)
    {
        var row = new ImportRow { Sep = ";" };
        foreach (var name in header.Split(';'))
            row.AddColumn(name);

        Assert.Equal(expected.Split('|'), row.Columns.Select(c => c.Bezeichnung));
        Assert.Equal(new[] { 0, 1, 2 }, row.Columns.Select(c => c.Nr));
    }
}
