/*
 * Wraps one child record of a person so that its birth date, name, id and record metadata can
 * serve as placeholders and as an entry in list tokens. The data enters only through the second
 * constructor. LoadData does nothing and SupportsLoadData is false, so a token built with the
 * first constructor returns tokens over null.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources.Library21042015;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Helper;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
///     Token-Klasse für Eigenschaften des Kindes einer Personen
/// </summary>
[DataType("Kind", "Kinder")]
[Description("Beinhaltet Angaben zum Kind.")]
public class KindToken : TokenBase, ISupportsListToken
{
    private readonly PersonenInfosKinder Zusatzinfos;

    public KindToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public KindToken(Tokenizer Tokenizer, PersonenInfosKinder Infos) : this(Tokenizer)
    {
        Zusatzinfos = Infos;
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;
    [DontShowInReport] public override string PrimaryTokenname => "Kind";
    [DontShowInReport] public override bool SupportsLoadData => false;
    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Beinhaltet das Geburtsdatum des Kindes.")]
    public DatumToken Geburtsdatum
        => new(Tokenizer, Zusatzinfos?.Geburtsdatum);

    [Description("Gibt die interne Identifikationsnummer an.")]
    [DirectoryVisibility(false, false)]
    public ZahlToken<int> Id
        => new(Zusatzinfos?.ID);

    [Description("Beinhaltet den Namen Kindes.")]
    public NameToken Name
        => new(Tokenizer, Zusatzinfos?.Name);

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new(Tokenizer, Zusatzinfos?.TechDaten);

    public override Task LoadData(object PrimaryKey)
        => Task.CompletedTask;

    public override string ToString()
    {
        // Formats the name with the default value of NameFormat. It yields null when there is no
        // data or no name, and that null also becomes the list display text.
        return
            Zusatzinfos?.Name?.ToString(default(NameType.NameFormat));
    }

    public  string GetListItemDisplayText()
    {
        // Delegates so that list entries display exactly as the token itself does.
        return ToString();
    }
}
