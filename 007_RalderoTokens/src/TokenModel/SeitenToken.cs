/*
 * Root token for fields on custom pages. It resolves nothing itself; it hands its navigation path
 * and an optional reference-date field name to the tokenizer, which returns the token for the
 * addressed field.
 */
using Raldero.Types.Attributes;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Hiermit kann auf Felder in Eigenen Seiten zurückgegriffen werden.
/// </summary>
[TokenDatatype("Eigene Seite", "Eigene Seiten")]
[TokenCategory("Eigene Seiten")]
[TokenDescription("Hiermit können Daten aus 'Eigenen Seiten' abgerufen werden.\r\nEinsatz: #Seite(Seitenname.[Containerlement.]Feldname)\r\nIm Tabellenlayout mit einem eindeutigen Referenzdatumsfeld:\r\nEinsatz: #Seite(Seitenname.[Containerlement.]Feldname; FeldnameReferenzdatum)")]
public class SeitenToken : TokenBase, IParameterized<TokenBase, string, string>
{
    public SeitenToken(Tokenizer tokenizer) : base(tokenizer)
    { }

	#region Tokendefinitionen
	[DontShowInReport]
    public override string PrimaryTokenname => "Seite";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType => ReferenceType.None;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => true;

	public override Task LoadData(int PrimaryKey)
		=> throw new System.NotSupportedException();

	object IParameterized.GetValue()
		=> GetValue(null, null);

	/// <summary>
	/// Both arguments are stored in Parameter before the request so that the tokenizer can read
	/// them from this instance. The untyped call sends two nulls.
	/// </summary>
	public TokenBase GetValue(string NavigationString, string ReferenceDateFieldName)
	{
		Parameter = [NavigationString, ReferenceDateFieldName];
		return Tokenizer.RequestExternTokenData(GetType(), this);
	}
	#endregion

    /// <summary>
    /// Used without parameters, the token throws unless the tokenizer suppresses exceptions, in
    /// which case it yields null.
    /// </summary>
    public override string ToString()
        => Tokenizer?.SuppressExceptions ?? false ? null : throw new System.ArgumentException("Der Seiten-Platzhalter muss mit einem Parameter versehen werden, der u.a. den Seiten- und Feldnamen enthält.");
}
