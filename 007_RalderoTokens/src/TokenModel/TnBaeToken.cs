/*
 * Gives report tokens for the BaE/AuW fields of one participation: whether a BvB measure came
 * first and how long it lasted. LoadData reads at most one TeilnehmerMaßnahmedaten row matching
 * PrimaryKeyInt into Tn, and both properties read that row. Nothing here loads on demand, so
 * LoadData must run before the properties are read, or they wrap null.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens;
using Raldero.Tokens.Mapping;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("BaE/AuW-Zusatzdaten (EMAW)", "BaE-Zusatz-EMAW")]
[Category("Teilnahmedaten - BaE/AuW")]
public class TnBaeToken : TokenBase
{
	[DontShowInReport]
	public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

	private TeilnehmerMaßnahmedaten? Tn;
	public TnBaeToken(Tokenizer Tokenizer) : base(Tokenizer)
	{
	}

	[DontShowInReport]
	public override string PrimaryTokenname => "BaE";

	[DontShowInReport]
	public override bool SupportsLoadData => true;

	[DontShowInReport]
	public override bool IsRootToken => false;

	[Description("Gibt an, ob im Vorfeld zur Teilnahme an der BaE eine BvB-Maßnahme absolviert wurde.")]
	public BoolToken BvBAbsolviert => new(Tn?.BaeBvBabsolviert);

	[Description("Gibt an, wie lange die Teilnahme an der BvB-Maßnahme gedauert hat.")]
	public ZahlToken<int> BvBDauer => new(Tn?.BaeBvBDauer);

	public override async Task LoadData(object PrimaryKey)
	{
		// PrimaryKey is stored first because the query below filters on PrimaryKeyInt.
		this.PrimaryKey = PrimaryKey;

		await using var db = Tokenizer.NewDataContext();
		// No-tracking read, since the context is disposed as the method ends and the row is only
		// read afterwards.
		var td = await db.TeilnehmerMaßnahmedaten
			.OfType<TeilnehmerMaßnahmedaten>()
			.Where(x => x.TeilnahmeverlaufID == PrimaryKeyInt)
			.AsNoTracking()
			.SingleOrDefaultAsync();

		Tn = td;
	}

	public override string? ToString()
	{
		if (Tokenizer?.SuppressExceptions ?? false)
			return null;

		// Throws unless SuppressExceptions is set, so an unexpanded "BaE" placeholder fails
		// visibly instead of printing nothing.
		throw new ArgumentException("Der BaE-Platzhalter muss erweitert werden (z.B. mit .BvBDauer).");
	}
}
