/*
 * Wraps a FirmennameType company name as a token that exposes its two name lines as text tokens
 * and picks a line by a string parameter. The token is built around an existing name rather than
 * loaded: SupportsLoadData is false and LoadData throws. Its accessors tolerate a missing Name,
 * yielding text tokens built from null or TextToken.Empty.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Priletra.life.Types.Attributes;
using Priletra.life.Types.Tokens;
using Priletra.life.Types.Tokens.Attributes;
using Priletra.life.Types.Tokens.TokenInfoModel;
using Priletra.life.Types.Tokens.TokenModel;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

[DataType("Firmenname", "Firmennamen")]
public class FirmennameToken : NameTokenBase, IStringParameter1<TextToken>
{
    public FirmennameToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }
    public FirmennameToken(Tokenizer Tokenizer, FirmennameType Name) : this(Tokenizer)
    {
        // Name has only a getter, so this constructor is the only place it is set; the
        // single-argument constructor leaves it null.
        this.Name = Name;
    }

    [DontShowInReport]
    public override bool SupportsLoadData => false;
    [DontShowInReport]
    public override string PrimaryTokenname => "Firmenname";
    [Description("Der erste Teil des Firmennamens (Zeile 1).")]
    public TextToken Name1 => new TextToken(Name?.Name1);
    [Description("Der zweite Teil des Firmennamens (Zeile 2).")]
    public TextToken Name2 => new TextToken(Name?.Name2);
    internal FirmennameType Name { get; }
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    public override Task LoadData(object ID)
    {
        throw new NotSupportedException();
    }

    public override string? ToString()
    {
        // Joins the name parts with a single space, and returns null when no name is set.
        return Name?.ToString(" ");
    }

    /// <summary>
    /// The parameterless interface form passes a null parameter, which GetValue turns into
    /// TextToken.Empty rather than the full name.
    /// </summary>
    object IStringParameter0.GetValue()
    {
        return GetValue(null);
    }

    public TextToken GetValue(string Param1)
    {
        if (Name is null)
            return TextToken.Empty;
        if (Param1 is null)
            return TextToken.Empty;

        // Matching is case-insensitive through ToLower. For example, "Teil2" becomes "teil2" and
        // returns Name2, while an unrecognised parameter such as "voll" falls to the default case
        // and returns both lines joined by a space.
        switch (Param1.ToLower())
        {
            case "1":
            case "name1":
            case "teil1":
                return new TextToken(Name.Name1);
            case "2":
            case "name2":
            case "teil2":
                return new TextToken(Name.Name2);
            default:
                return new TextToken(Name.ToString(" "));
        }
    }
}
