/*
 * Provides report tokens for the German test for immigrants registration data of one
 * participation: registration date, test sheet number, internal status and test date. LoadData
 * reads the single matching TeilnehmerMaßnahmedaten row into Tn, and the properties wrap its
 * fields. Until LoadData has run they all wrap null. Both dates are passed the "d" format together
 * with the tokenizer.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens;
using Raldero.Tokens.Mapping;
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("DTZ-Zusatzdaten", "DTZ-Zusatz")]
[Category("Teilnahmedaten - Deutschtest für Zuwanderer (BAMF)")]
public class TnDtzToken : TokenBase
{
	[DontShowInReport]
	public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

	private TeilnehmerMaßnahmedaten? Tn;

	public TnDtzToken(Tokenizer Tokenizer) : base(Tokenizer)
	{
	}

	[DontShowInReport]
	public override string PrimaryTokenname => "DTZ";

	[DontShowInReport]
	public override bool SupportsLoadData => true;

	[DontShowInReport]
	public override bool IsRootToken => false;

	[Description("Der Tag der Anmeldung zum Sprachtest.")]
	public DatumToken Anmeldedatum => new(Tokenizer, Tn?.DtzAnmeldedatum, "d");

	[Description("Die Testbogennummer beim Sprachtest.")]
	public TextToken Bogennummer => new(Tn?.DtzBogennummer);

	[Description("Der Status der Anmeldung (interne Verwendung).")]
	public EnumToken<Raldero.Types.Enums.BamfDtzAnmeldungStatus> Status => new(Tn?.DtzStatus);

	[Description("Der Tag , an dem der test durchgeführt wird/wurde.")]
	public DatumToken Testdatum => new(Tokenizer, Tn?.DtzTestdatum, "d");


	public override async Task LoadData(object PrimaryKey)
	{
		// Set before querying because the filter reads PrimaryKeyInt.
		this.PrimaryKey = PrimaryKey;

		await using var db = Tokenizer.NewDataContext();
		// SingleOrDefaultAsync yields null for a participation without a row and throws if there
		// are duplicates.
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

		// The placeholder must be expanded, for example with .Bogennummer; otherwise it throws
		// unless exceptions are suppressed.
		throw new ArgumentException("Der DTZ-Platzhalter muss erweitert werden (z.B. mit .Bogennummer).");
	}
}
