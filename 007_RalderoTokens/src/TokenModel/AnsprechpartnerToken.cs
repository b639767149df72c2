/*
 * Represents a person in the role of contact as a non-root token named "Ap" with no alias names,
 * keyed by a person reference. It leaves all loading to PersonenTokenBase and adds only OrgZ,
 * which is taken from the loaded person's Abteilung.
 */
namespace Raldero.Tokens.TokenModel;

using System.Threading.Tasks;
using Raldero.Types;
using Raldero.Types.Attributes;

/// <summary>
///     Token-Klasse für Eigenschaften der Person als Ansprechpartner. Aktuell nur für Organisationskennzeichen
/// </summary>
[DataType("Ansprechpartner (Adressbuch)", "Ansprechpartner")]
public class AnsprechpartnerToken : PersonenTokenBase
{
    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    public AnsprechpartnerToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Ap";

    public override bool IsRootToken => false;

    public override string[] AliasTokennames => new string[0];

    /// <summary>
    /// Wraps null while Person has not been loaded.
    /// </summary>
    [Description("Beinhaltet das Organisationskennzeichen.")]
    public TextToken OrgZ => new(Person?.Abteilung);

    public override async Task LoadData(object PrimaryKey)
    {
        await base.LoadData(PrimaryKey);
    }
}
