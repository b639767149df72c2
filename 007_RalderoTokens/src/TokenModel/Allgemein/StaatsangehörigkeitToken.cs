/*
 * Wraps one nationality record so that its country, validity period and record metadata can be
 * read as nested tokens. Each property builds a new child token on every read and passes null
 * through when no record was given.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel.Allgemein;

/// <summary>
/// Hiermit können Informationen zur Staatsangehörigkeitsverknüpfung abgerufen werden.
/// </summary>
[TokenDatatype("Staatsangehörigkeit", "Staat")]
public class StaatsangehörigkeitToken : TokenBase
{
    private readonly Staatsangehörigkeiten Staat;

	#region Tokendefinitionen
	[DontShowInReport]
    public override string PrimaryTokenname => "Staat";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType => ReferenceType.None;

    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override bool IsRootToken => false;

	/// <summary>
	/// Leaves Staat null, so each property hands null to its child token.
	/// </summary>
	public StaatsangehörigkeitToken(Tokenizer Tokenizer) : base(Tokenizer)
	{ }

	public StaatsangehörigkeitToken(Tokenizer Tokenizer, Staatsangehörigkeiten DbEntry) : base(Tokenizer)
	{
        Staat = DbEntry;
	}

    [TokenDescription("Das Land, bei dem die Person staatsangehörig ist.")]
    public LandToken Land => new LandToken(Tokenizer, Staat?.LandID);

    [TokenDescription("Der Zeitraum, in dem die Staatsangehörigkeit gilt. (zurzeit nicht verwendet)")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Staat?.Zeitraum, "d");

    [TokenDescription("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [TokenlistVisible(false)]
    public TechDatenToken DsInfo => new TechDatenToken(Staat?.TechDaten);

    public override Task LoadData(int PrimaryKey)
		=> throw new System.NotSupportedException();
	#endregion

    /// <summary>
    /// Prefers the adjective of the country loaded with the record. If that is missing, it falls
    /// back to the adjective reached through the Land token, which is rebuilt from LandID.
    /// </summary>
    public override string ToString()
        => Staat?.Land?.Adjektiv ?? Land?.Adjektiv?.ToString();
}
