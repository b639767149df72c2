using System.Runtime.CompilerServices;
using System.Text;
using Priletra.life.Import.Csv;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Import of a .csv file: the table import's analysis (CsvObject.Prepare) finds the separator from the file's
/// lines and names the columns after the header; a column named twice is refused.
/// </summary>
public class ImportCsvPrepareTests
{
    // The constructor of the view-model base (004) sets up its busy indicator on WPF's dispatcher, which this machine
    // lacks; the CSV source is made without running constructors (its own only sets RowSep to null).
    private static CsvObject Prepared(string Text)
    {
        var csv = (CsvObject)RuntimeHelpers.GetUninitializedObject(typeof(CsvObject));
        csv.Filestream = new MemoryStream(Encoding.UTF8.GetBytes(Text));
        csv.Prepare();
        return csv;
    }

    // one data line, as many; the separator is found either way
    [Theory]
    [InlineData("Nr;Betrag;Datum\r\n1;12,50;01.02.2026\r\n")]
    [InlineData("Nr;Betrag;Datum\r\n1;12,50;01.02.2026\r\n2;7,00;03.02.2026\r\n")]
    public void The_separator_is_found_and_the_header_names_the_columns(string Text)
    {
        var csv = Prepared(Text);

        Assert.Equal(";", csv.ColumnSep.Sep);
        Assert.Equal(new[] { "Nr", "Betrag", "Datum" }, csv.Columns.Select(c => c.HeaderText));
    }

    [Fact]
    public void A_column_named_twice_is_refused()
    {
        var csv = Prepared("Nr;Betrag;Nr\r\n1;12,50;2\r\n3;4,00;4\r\n");

        var error = Assert.Throws<Exception>(csv.Parse);
        Assert.Contains("Feldname:Nr", error.Message);
    }
}
