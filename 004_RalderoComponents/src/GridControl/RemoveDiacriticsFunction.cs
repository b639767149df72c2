using System.Globalization;
using System.Text;
using DevExpress.Data.Filtering;

namespace Raldero.Components.GridControl;

// Written from its callers (GridControl registers it, DiacriticInsensitiveFilter wraps string
// operands into it, Priletra.life's duplicate search calls Evaluate): no part holds this type.

/// <summary>
/// Criteria function "RemoveDiacritics": the text without its accents, so "Müller" gives "Muller".
/// A value that is not a string is returned as it is.
/// </summary>
public class RemoveDiacriticsFunction : ICustomFunctionOperator
{
    public string Name => "RemoveDiacritics";

    public object Evaluate(params object[] operands)
    {
        if (operands[0] is not string text)
            return operands[0];

        var builder = new StringBuilder(text.Length);
        foreach (char c in text.Normalize(NormalizationForm.FormD))
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                builder.Append(c);
        }
        return builder.ToString().Normalize(NormalizationForm.FormC);
    }

    public Type ResultType(params Type[] operands) => typeof(string);
}
