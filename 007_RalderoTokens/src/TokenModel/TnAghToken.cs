/*
 * Exposes the AGH fields of one participation's measure data (job title, the amount labelled MAE,
 * travel costs, how it is carried out, assignment site) as report tokens. LoadData fetches at most
 * one TeilnehmerMaßnahmedaten row whose TeilnahmeverlaufID equals PrimaryKeyInt and keeps it in
 * Tn. Every value property reads Tn, so it yields a token wrapping null until a row has been
 * loaded. Only Einsatzstelle loads on demand; the token itself cannot be rendered and has to be
 * followed by a sub-property.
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

[DataType("AGH-Zusatzdaten (EMAW)", "AGH-Zusatz-EMAW")]
[Category("Teilnahmedaten - AGH")]
public class TnAghToken : TokenBase
{
	[DontShowInReport]
	public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

	private TeilnehmerMaßnahmedaten? Tn;
	/// <summary>
	/// Cached Einsatzstelle token, built from Tn on first access.
	/// </summary>
	private AghEinsatzstelleToken? sa;

	public TnAghToken(Tokenizer Tokenizer) : base(Tokenizer)
	{
		this.Tokenizer = Tokenizer;
	}

	[DontShowInReport]
	public override string PrimaryTokenname => "AGH";

	[DontShowInReport]
	public override bool SupportsLoadData => true;

	[DontShowInReport]
	public override bool IsRootToken => false;

	[Description("Die Bezeichnung des berufes oder der Tätigkeit.")]
	public TextToken Berufsbezeichnung => new(Tn?.AghBerufsbezeichnung);

	[Description("Der Betrag der Mehraufwandsentschädigung.")]
	public ZahlToken<decimal> BetragMAE => new(Tn?.AghBetragMAE);

	[Description("Die Fahrtkosten.")]
	public ZahlToken<decimal> Fahrtkosten => new(Tn?.AghFahrkosten);

	[Description("Die Einsatzstelle.")]
	public AghEinsatzstelleToken Einsatzstelle
	{
		get
		{
			// The cache is reused only while its PrimaryKeyInt matches this token's, so after a
			// switch to another participation a fresh site token is built.
			if (sa != null && sa.PrimaryKeyInt == PrimaryKeyInt)
				return sa;

			EnsureTn();
			sa = new AghEinsatzstelleToken(Tokenizer, Tn!);

			return sa;
		}
	}

	private void EnsureTn()
	{
		// Runs the async load and blocks until it finishes, because a property getter cannot
		// await.
		if (Tn == null)
			Task.Run(async () => await LoadData(PrimaryKey)).Wait();
	}


	[Description("Die Art der Durchführung (beim Träger, in der Einsatzstelle.")]
	public EnumToken<Raldero.Types.Enums.DurchfuehrendeStelle> Durchführung => new(Tn?.AghEinsatzstelle);

	/// <summary>
	/// SingleOrDefaultAsync throws if more than one row matches and leaves Tn null if none does.
	/// </summary>
	public override async Task LoadData(object PrimaryKey)
	{
		this.PrimaryKey = PrimaryKey;

		await using var db = Tokenizer.NewDataContext();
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

		// A bare "AGH" placeholder has no value of its own, so this throws unless the tokenizer
		// suppresses exceptions, in which case it returns null.
		throw new ArgumentException("Der AGH-Platzhalter muss erweitert werden (z.B. mit .Berufsbezeichnung).");
	}
}
