/*
 * Checks how DiacriticInsensitiveFilter rewrites DevExpress criteria and how
 * RemoveDiacriticsFunction maps single values. Substitute is given a FunctionOperator and the test
 * inspects the operand tree it returns, while the function is called directly with strings, a
 * number and null.
 */
using DevExpress.Data.Filtering;
using Raldero.Components.GridControl;

namespace BackEnd.Tests.Part004;

// The grid's filter ignores accents: every Contains/StartsWith/EndsWith of a column against a text
// is rewritten to compare both sides through RemoveDiacritics; the duplicate search uses the same
// function to compare names.
public class DiacriticFilterTests
{
    [Fact]
    public void Substitute_WrapsColumnAndTextIntoRemoveDiacritics()
    {
        var filter = new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Nachname"), new OperandValue("Mü"));

        // Expected shape is Contains(Custom("RemoveDiacritics", Nachname),
        // Custom("RemoveDiacritics", "Mü")). In a Custom operator the first operand holds the
        // function name, so the argument sits at Operands[1].
        var result = Assert.IsType<FunctionOperator>(DiacriticInsensitiveFilter.Substitute(filter));

        Assert.Equal(FunctionOperatorType.Contains, result.OperatorType);
        var column = Assert.IsType<FunctionOperator>(result.Operands[0]);
        var text = Assert.IsType<FunctionOperator>(result.Operands[1]);
        Assert.Equal(FunctionOperatorType.Custom, column.OperatorType);
        Assert.Equal("RemoveDiacritics", ((OperandValue)column.Operands[0]).Value);
        Assert.Equal("Nachname", ((OperandProperty)column.Operands[1]).PropertyName);
        Assert.Equal("Mü", ((OperandValue)text.Operands[1]).Value);
    }

    /// <summary>
    /// A Contains against the number 5 and an Upper against text both come back with the bare
    /// column and value, so a non-text value or another function type is left alone.
    /// </summary>
    [Theory]
    [InlineData(FunctionOperatorType.Contains, 5)]
    [InlineData(FunctionOperatorType.Upper, "é")]
    public void Substitute_LeavesOtherCriteriaAsTheyAre(FunctionOperatorType type, object value)
    {
        var filter = new FunctionOperator(type, new OperandProperty("Nachname"), new OperandValue(value));

        var result = Assert.IsType<FunctionOperator>(DiacriticInsensitiveFilter.Substitute(filter));

        Assert.IsType<OperandProperty>(result.Operands[0]);
        Assert.Equal(value, ((OperandValue)result.Operands[1]).Value);
    }

    [Theory]
    [InlineData("Müller", "Muller")]
    [InlineData("Renée Çelik", "Renee Celik")]
    [InlineData("Straße", "Straße")]
    public void RemoveDiacritics_DropsAccentsOnly(string input, string expected)
    {
        Assert.Equal(expected, new RemoveDiacriticsFunction().Evaluate(input));
    }

    [Fact]
    public void RemoveDiacritics_PassesOtherValuesThrough()
    {
        Assert.Equal(42, new RemoveDiacriticsFunction().Evaluate(42));
        Assert.Null(new RemoveDiacriticsFunction().Evaluate(new object[] { null }));
    }
}
