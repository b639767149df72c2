/*
 * A DevExpress criteria custom function named UmlautContains. It returns whether the first operand
 * contains the second after both have German umlauts and ß spelled out and been lowercased, so
 * "Müller" matches "mueller".
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Models
{
    using DevExpress.Data.Filtering;
    using System;
    using System.Linq;

    public class UmlautContainsFunction : ICustomFunctionOperator
    {
        public Type ResultType(params Type[] operands) => typeof(bool);

        /// <summary>
        /// Any operand count other than two gives false. A null or blank search becomes empty,
        /// which every source contains, so it matches.
        /// </summary>
        public object Evaluate(params object[] operands)
        {
            if (operands.Length != 2)
                return false;

            var source = Normalize(operands[0]?.ToString());
            var search = Normalize(operands[1]?.ToString());

            return source.Contains(search);
        }

        public string Name => "UmlautContains";

        /// <summary>
        /// Replacements run before lowercasing, so "Ä" becomes "AE" and then "ae", and both
        /// spellings meet on the same text.
        /// </summary>
        private static string Normalize(string? input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            return input
                .Replace("ä", "ae")
                .Replace("Ä", "AE")
                .Replace("ö", "oe")
                .Replace("Ö", "OE")
                .Replace("ü", "ue")
                .Replace("Ü", "UE")
                .Replace("ß", "ss")
                .ToLowerInvariant();
        }
    }
}
