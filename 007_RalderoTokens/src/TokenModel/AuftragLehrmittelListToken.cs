/*
 * Holds an order's Lehrmittel tokens and lets a report filter them by Lehrmittelarten through one
 * string parameter. GetValue checks that data is present and matches the parameter against each
 * enum value's display and short name. It then returns a new plain ListToken of the matching
 * items. The parameterless interface method and ToString pass no parameter and so get all items.
 */
using Raldero.Core;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Collections.Concurrent;

namespace Raldero.Tokens.TokenModel;

[DataType("Lehrmittelliste", "Lehrmittellisten", "Lehrmittelliste")]
[Description("Bietet Zugriff auf Lehrmittel, wie z.B. Bücher und Software. Als Parameter kann die Lehrmittelart angegeben werden, um die Liste entsprechend zu filtern.")]
public class AuftragLehrmittelListToken : ListToken<AuftragLehrmittelToken>, IStringParameter1<ListToken<AuftragLehrmittelToken>>
{
    [DontShowInReport]
    public override string PrimaryTokenname => "Lehrmittelliste";

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

    public AuftragLehrmittelListToken(Tokenizer Tokenizer) : base(Tokenizer) { }
    public AuftragLehrmittelListToken(Tokenizer Tokenizer, AuftragLehrmittelToken[] Data) : base(Tokenizer, Data) { }

    #region IStringParameter
    object? IStringParameter0.GetValue() => this.GetValue(null);

    public ListToken<AuftragLehrmittelToken>? GetValue(string? Param1)
    {
        // Missing data yields null when SuppressExceptions is on and throws otherwise.
        if (Data is null)
        {
            if (this.Tokenizer?.SuppressExceptions ?? false)
                return null;
                
            throw new ArgumentNullException("Die Daten für den Lehrmittelliste-Platzhalter sind nicht geladen.");
        }

        var Items = Data.AsQueryable();

        // A null, empty or whitespace parameter skips filtering.
        if (!string.IsNullOrWhiteSpace(Param1))
        {
            var AllowedParams = new List<string>();
            var Matched = false;
            // The first enum value whose display or short name equals the trimmed parameter,
            // ignoring case, sets the filter and ends the loop; for example, ' ab ' is compared as
            // 'ab'.
            foreach (var EnumItem in Raldero.Infrastructure.EnumHelper<Lehrmittelarten>.GetValues())
            {
                var EnumDisplayName = Raldero.Infrastructure.EnumHelper<Lehrmittelarten>.GetDisplayName(EnumItem);
                var EnumShortName = Raldero.Infrastructure.EnumHelper<Lehrmittelarten>.GetShortName(EnumItem);

                // Each value checked is collected for the error message; the list is complete only
                // when nothing matched, which is the only case that reads it.
                AllowedParams.Add($"{EnumDisplayName} ({EnumShortName})");

                var ActiveParam = Param1.Trim();
                if (string.Compare(EnumDisplayName, ActiveParam, StringComparison.OrdinalIgnoreCase) == 0
                    || string.Compare(EnumShortName, ActiveParam, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Filtering uses each item's Art token, so items linked to a catalog
                    // Lehrmittel are compared by the substitute value that AuftragLehrmittelToken
                    // gives them.
                    Items = Items.Where(x => x.Art.Value == EnumItem);
                    Matched = true;
                    break;
                }
            }

            if (!Matched)
            {
                if (this.Tokenizer?.SuppressExceptions ?? false)
                    return null;

                throw new ArgumentException($"Der Lehrmitteltyp '{Param1}' ist nicht vorhanden.\r\nNutzen Sie: {string.Join(", ", AllowedParams)}");
            }
        }

        return new ListToken<AuftragLehrmittelToken>(this.Tokenizer, Items.ToArray());
    }
    #endregion

    #region STANDARDMETHODEN
    public override Task LoadData(object? PrimaryKey) => throw new NotSupportedException();
    /// <summary>
    /// Null when data is missing and exceptions are suppressed.
    /// </summary>
    public override string ToString() => this.GetValue(null)?.ToString()!;
    #endregion
}
