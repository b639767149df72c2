/*
 * Wraps the list of exam entries (PrüfungToken) and turns them into report tokens for each exam
 * type: participation, pass result, relevance and a descriptive text. Each public property passes
 * one or two Prüfungsarten values to a private helper. The helper scans internalList again on
 * every access and nothing is cached, so the result always reflects the list's current contents.
 * The Status… predicates sort each Prüfungsstatus into participation and result categories, and
 * the participation, pass and text helpers all depend on them. SortedList and CreateInstance are
 * the overrides for sorting and for building new instances over given data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types.Helper;
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Diese Liste enthält alle Prüfungen. Wer hat wann welche Prüfung absolviert und wie?
/// </summary>
[DataType("Liste der Prüfungen", "Prüfungsliste")]
public class PrüfungenToken : EntryListToken<PrüfungToken, Pruefungsergebnisse>
{
	public PrüfungenToken(Tokenizer Tokenizer)
		: base(Tokenizer) { }

	public PrüfungenToken(Tokenizer Tokenizer, int TnId)
		: base(Tokenizer, TnId) { }


	/// <summary>
	/// Used only by CreateInstance: assigns the given list reference directly to internalList
	/// without copying it, and stores the primary key, which may be null.
	/// </summary>
	private PrüfungenToken(Tokenizer tokenizer, IList<PrüfungToken> data, object primaryKey) : base(tokenizer)
	{
		internalList = data;
		PrimaryKey   = primaryKey;
	}

	[DontShowInReport]
	public override string                  PrimaryTokenname => "Prüfungen";


	/// <summary>
	/// Each Teilnahme property wraps a nullable result from HatTeilgenommen, so a report can tell
	/// "yes", "no" and "no information" apart. When two types are passed, an entry of either type
	/// counts: TeilnahmeAP1 is true if any ZP1 or ZP1Nachholung entry is teilgenommen, bestanden or
	/// nichtBestanden.
	/// </summary>
	[Description("Gibt an, ob die Tn an einer Hauptschulabschlussprüfung teilgenommen hat.")]
	public BoolToken TeilnahmeHSA => new BoolToken(HatTeilgenommen(Prüfungsarten.Hauptschulabschluss, Prüfungsarten.HauptschulabschlussNoten));

	[Description("Gibt an, ob die Tn an einer Probezeit teilgenommen hat.")]
	public BoolToken TeilnahmeProbe => new BoolToken(HatTeilgenommen(Prüfungsarten.Probezeit));

	[Description("Gibt an, ob die Tn an einer gestreckten Abschlussprüfung Teil 1 teilgenommen hat.")]
	public BoolToken TeilnahmeAP1 => new BoolToken(HatTeilgenommen(Prüfungsarten.ZP1, Prüfungsarten.ZP1Nachholung));

	[Description("Gibt an, ob die Tn an einer gestreckten Abschlussprüfung Teil 2 teilgenommen hat.")]
	public BoolToken TeilnahmeAP2 => new BoolToken(HatTeilgenommen(Prüfungsarten.ZP2, Prüfungsarten.ZP2Nachholung));

	[Description("Gibt an, ob die Tn an einer Zwischenprüfung teilgenommen hat.")]
	public BoolToken TeilnahmeZP => new BoolToken(HatTeilgenommen(Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungNachholung));

	[Description("Gibt an, ob die Tn an einer Abschlussprüfung (nicht gestreckt) teilgenommen hat.")]
	public BoolToken TeilnahmeAP => new BoolToken(HatTeilgenommen(Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungNachholung));

	/// <summary>
	/// Here the pair is GPTeil1 and GPTeil2, so participation in either part of the Gesellenprüfung
	/// makes this true.
	/// </summary>
	[Description("Gibt an, ob die Tn an einer Gesellenprüfung teilgenommen hat.")]
	public BoolToken TeilnahmeGP => new BoolToken(HatTeilgenommen(Prüfungsarten.GPTeil1, Prüfungsarten.GPTeil2));

	[Description("Gibt an, ob die Tn an einem Deutschtest für Zuwanderer teilgenommen hat.")]
	public BoolToken TeilnahmeDTZ => new BoolToken(HatTeilgenommen(Prüfungsarten.DTZ));

	[Description("Gibt an, ob die Tn am Test \"Leben in Deutschland\" teilgenommen hat.")]
	public BoolToken TeilnahmeLiD => new BoolToken(HatTeilgenommen(Prüfungsarten.LiD));

	[Description("Gibt an, ob die Tn an einer sonstigen Prüfung teilgenommen hat.")]
	public BoolToken TeilnahmeSonstige => new BoolToken(HatTeilgenommen(Prüfungsarten.Sonstige));

	[Description("Gibt an, ob die Tn an einer sonstigen, schriftlichen Prüfung teilgenommen hat.")]
	public BoolToken TeilnahmeSonstigeS => new BoolToken(HatTeilgenommen(Prüfungsarten.SonstigeSchriftlich));

	[Description("Gibt an, ob die Tn an einer sonstigen, mündlichen Prüfung teilgenommen hat.")]
	public BoolToken TeilnahmeSonstigeM => new BoolToken(HatTeilgenommen(Prüfungsarten.SonstigeMündlich));


	/// <summary>
	/// Each Bestanden property is true as soon as any matching entry is bestanden, even if another
	/// matching entry is nichtBestanden. It is false only when no entry passed and at least one
	/// failed, and null otherwise.
	/// </summary>
	[Description("Gibt an, ob die Tn die Hauptschulabschlussprüfung bestanden hat.")]
	public BoolToken BestandenHSA => new BoolToken(HatBestanden(Prüfungsarten.Hauptschulabschluss, Prüfungsarten.HauptschulabschlussNoten));

	[Description("Gibt an, ob die Tn die Probezeit bestanden hat.")]
	public BoolToken BestandenProbe => new BoolToken(HatBestanden(Prüfungsarten.Probezeit));

	[Description("Gibt an, ob die Tn die gestreckten Abschlussprüfung Teil 1 bestanden hat.")]
	public BoolToken BestandenAP1 => new BoolToken(HatBestanden(Prüfungsarten.ZP1, Prüfungsarten.ZP1Nachholung));

	[Description("Gibt an, ob die Tn die gestreckten Abschlussprüfung Teil 2 bestanden hat.")]
	public BoolToken BestandenAP2 => new BoolToken(HatBestanden(Prüfungsarten.ZP2, Prüfungsarten.ZP2Nachholung));

	[Description("Gibt an, ob die Tn die Zwischenprüfung bestanden hat.")]
	public BoolToken BestandenZP => new BoolToken(HatBestanden(Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungNachholung));

	[Description("Gibt an, ob die Tn die Abschlussprüfung (nicht gestreckt) bestanden hat.")]
	public BoolToken BestandenAP => new BoolToken(HatBestanden(Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungNachholung));

	[Description("Gibt an, ob die Tn die Gesellenprüfung bestanden hat.")]
	public BoolToken BestandenGP => new BoolToken(HatBestanden(Prüfungsarten.GPTeil1, Prüfungsarten.GPTeil2));

	[Description("Gibt an, ob die Tn den Deutschtest für Zuwanderer bestanden hat.")]
	public BoolToken BestandenDTZ => new BoolToken(HatBestanden(Prüfungsarten.DTZ));

	[Description("Gibt an, ob die Tn den Test \"Leben in Deutschland\" bestanden hat.")]
	public BoolToken BestandenLiD => new BoolToken(HatBestanden(Prüfungsarten.LiD));

	[Description("Gibt an, ob die Tn die sonstigen Prüfung bestanden hat.")]
	public BoolToken BestandenSonstige => new BoolToken(HatBestanden(Prüfungsarten.Sonstige));

	[Description("Gibt an, ob die Tn die sonstigen, schriftlichen Prüfung bestanden hat.")]
	public BoolToken BestandenSonstigeS => new BoolToken(HatBestanden(Prüfungsarten.SonstigeSchriftlich));

	[Description("Gibt an, ob die Tn die sonstigen, mündlichen Prüfung bestanden hat.")]
	public BoolToken BestandenSonstigeM => new BoolToken(HatBestanden(Prüfungsarten.SonstigeMündlich));


	/// <summary>
	/// Unlike the participation and pass groups, these return a plain bool. They are true whenever
	/// at least one entry of the given types exists, whatever its status.
	/// </summary>
	[Description("Gibt an, ob die Teilnahme an der Hauptschulabschlussprüfung relevant ist.")]
	public BoolToken IstRelevantHSA => new BoolToken(IstRelevant(Prüfungsarten.Hauptschulabschluss, Prüfungsarten.HauptschulabschlussNoten));

	[Description("Gibt an, ob die Teilnahme an der Probezeit relevant ist.")]
	public BoolToken IstRelevantProbe => new BoolToken(IstRelevant(Prüfungsarten.Probezeit));

	[Description("Gibt an, ob die Teilnahme an der gestreckten Abschlussprüfung Teil 1 relevant ist.")]
	public BoolToken IstRelevantAP1 => new BoolToken(IstRelevant(Prüfungsarten.ZP1, Prüfungsarten.ZP1Nachholung));

	[Description("Gibt an, ob die Teilnahme an der gestreckten Abschlussprüfung Teil 2 relevant ist.")]
	public BoolToken IstRelevantAP2 => new BoolToken(IstRelevant(Prüfungsarten.ZP2, Prüfungsarten.ZP2Nachholung));

	[Description("Gibt an, ob die Teilnahme an der Zwischenprüfung relevant ist.")]
	public BoolToken IstRelevantZP => new BoolToken(IstRelevant(Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungNachholung));

	[Description("Gibt an, ob die Teilnahme an der Abschlussprüfung (nicht gestreckt) relevant ist.")]
	public BoolToken IstRelevantAP => new BoolToken(IstRelevant(Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungNachholung));

	[Description("Gibt an, ob die Teilnahme an der Gesellenprüfung relevant ist.")]
	public BoolToken IstRelevantGP => new BoolToken(IstRelevant(Prüfungsarten.GPTeil1, Prüfungsarten.GPTeil2));

	[Description("Gibt an, ob die Teilnahme am Deutschtest für Zuwanderer relevant ist.")]
	public BoolToken IstRelevantDTZ => new BoolToken(IstRelevant(Prüfungsarten.DTZ));

	[Description("Gibt an, ob die Teilnahme am Test \"Leben in Deutschland\" relevant ist.")]
	public BoolToken IstRelevantLiD => new BoolToken(IstRelevant(Prüfungsarten.LiD));

	[Description("Gibt an, ob die Teilnahme an der sonstigen Prüfung relevant ist.")]
	public BoolToken IstRelevantSonstige => new BoolToken(IstRelevant(Prüfungsarten.Sonstige));

	[Description("Gibt an, ob die Teilnahme an der sonstigen, schriftlichen Prüfung relevant ist.")]
	public BoolToken IstRelevantSonstigeS => new BoolToken(IstRelevant(Prüfungsarten.SonstigeSchriftlich));

	[Description("Gibt an, ob die Teilnahme an der sonstigen, mündlichen Prüfung relevant ist.")]
	public BoolToken IstRelevantSonstigeM => new BoolToken(IstRelevant(Prüfungsarten.SonstigeMündlich));


	/// <summary>
	/// Each Infotext combines the text for the latest entry of the first type with the text for the
	/// latest entry of the second type. It is empty when neither type has an entry. For the
	/// Gesellenprüfung, GPTeil2 takes the second slot.
	/// </summary>
	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die Hauptschulabschlussprüfung.")]
	public TextToken InfotextHSA => new TextToken(GenerateInfoText(Prüfungsarten.Hauptschulabschluss, Prüfungsarten.HauptschulabschlussNoten));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die Probezeit.")]
	public TextToken InfotextProbe => new TextToken(GenerateInfoText(Prüfungsarten.Probezeit));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die gestreckten Abschlussprüfung Teil 1.")]
	public TextToken InfotextAP1 => new TextToken(GenerateInfoText(Prüfungsarten.ZP1, Prüfungsarten.ZP1Nachholung));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die gestreckten Abschlussprüfung Teil 2.")]
	public TextToken InfotextAP2 => new TextToken(GenerateInfoText(Prüfungsarten.ZP2, Prüfungsarten.ZP2Nachholung));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die Zwischenprüfung.")]
	public TextToken InfotextZP => new TextToken(GenerateInfoText(Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungNachholung));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die Abschlussprüfung (nicht gestreckt).")]
	public TextToken InfotextAP => new TextToken(GenerateInfoText(Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungNachholung));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die Gesellenprüfung.")]
	public TextToken InfotextGP => new TextToken(GenerateInfoText(Prüfungsarten.GPTeil1, Prüfungsarten.GPTeil2));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für den Deutschtest für Zuwanderer.")]
	public TextToken InfotextDTZ => new TextToken(GenerateInfoText(Prüfungsarten.DTZ));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für den Test \"Leben in Deutschland\".")]
	public TextToken InfotextLiD => new TextToken(GenerateInfoText(Prüfungsarten.LiD));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die sonstigen Prüfung.")]
	public TextToken InfotextSonstige => new TextToken(GenerateInfoText(Prüfungsarten.Sonstige));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die sonstigen, schriftlichen Prüfung.")]
	public TextToken InfotextSonstigeS => new TextToken(GenerateInfoText(Prüfungsarten.SonstigeSchriftlich));

	[Description("Generiert einen Text, angelehnt an Status und Bemerkungen, für die sonstigen, mündlichen Prüfung..")]
	public TextToken InfotextSonstigeM => new TextToken(GenerateInfoText(Prüfungsarten.SonstigeMündlich));


	/// <summary>
	/// Finds the most recent entry of hauptArt by Datum.Date, and of wdhArt if one was given, then
	/// joins their texts. Because LINQ ordering is stable, entries on the same date keep their list
	/// order and the earliest-listed one wins.
	/// </summary>
	private string GenerateInfoText(Prüfungsarten hauptArt, Prüfungsarten? wdhArt = null)
	{
		var hptPrüfung = internalList.Where(x => x.Art.Value == hauptArt).OrderByDescending(x => x.Datum.Date).FirstOrDefault();
		// Single-type properties pass no wdhArt, so the second query is skipped and wdhPrüfung
		// stays null.
		var wdhPrüfung = wdhArt == null ? null : internalList.Where(x => x.Art.Value == wdhArt).OrderByDescending(x => x.Datum.Date).FirstOrDefault();

		var returntext = string.Empty;
		if (hptPrüfung != null)
		{
			returntext = GeneratePrüfungText(hptPrüfung);
		}
		if (wdhPrüfung != null)
		{
			// The blank-line separator is added only when both parts exist, so the result never
			// starts with empty lines.
			if (hptPrüfung != null)
			{
				returntext += "\n\n";
			}

			returntext += GeneratePrüfungText(wdhPrüfung);
		}
		return returntext;
	}

	/// <summary>
	/// Builds one entry's sentence from Bezeichnung and Datum (format "d"), followed by the
	/// Bemerkungen if present. A planned entry gets a "geplant für" sentence with no closing
	/// period. Any other status gets a "durchgeführt am" sentence with an outcome suffix.
	/// </summary>
	private string GeneratePrüfungText(PrüfungToken hptP)
	{
		var returntext = string.Empty;
		if (StatusIstGeplant(hptP.Status.Value))
		{
			returntext = $"Die {hptP.Bezeichnung} ist geplant für den {hptP.Datum:d}";
		}
		else
		{
			returntext = $"Die {hptP.Bezeichnung} wurde durchgeführt am {hptP.Datum:d}";

			// Bestanden and nichtBestanden must be checked before StatusIstTeilnahme, which also
			// returns true for both. In the other order, a passed or failed exam would read "Es
			// liegt kein Ergebnis vor".
			if (StatusIstBestanden(hptP.Status.Value))
			{
				returntext += " mit dem Ergebnis \"bestanden\".";
			}
			else if (StatusIstNichtBestanden(hptP.Status.Value))
			{
				returntext += " mit dem Ergebnis \"nicht bestanden\".";
			}
			else if (StatusIstTeilnahme(hptP.Status.Value))
			{
				returntext += ". Es liegt kein Ergebnis vor, eine Teilnahme fand statt.";
			}
			else if (StatusIstNichtTeilnahme(hptP.Status.Value))
			{
				returntext += ". Es liegt kein Ergebnis vor, da eine Teilnahme nicht stattfand.";
			}
			else
			{
				returntext += ".";
			}
		}
		// Remarks are appended under an "Anmerkungen:" heading only if they contain non-whitespace
		// text. This applies to planned entries as well.
		if (!string.IsNullOrWhiteSpace(hptP.Bemerkungen.Text))
		{
			returntext += "\n" + "Anmerkungen:" + "\n" + hptP.Bemerkungen.Text;
		}
		return returntext;
	}



	/// <summary>
	/// Three-valued participation check over all entries of the given types. It returns true if any
	/// entry has a participation status. Otherwise it returns false if any entry is geplant or
	/// nichtTeilgenommen, and null if neither applies (no entries at all, or only other statuses).
	/// Example: ZP1 geplant plus ZP1Nachholung bestanden gives true, while ZP1 geplant alone gives
	/// false.
	/// </summary>
	private bool? HatTeilgenommen(params Prüfungsarten[] arten)
	{
		if (!internalList.Any(x => arten.Contains(x.Art.Value) && StatusIstTeilnahme(x.Status.Value)))
		{
			if (!internalList.Any(x => arten.Contains(x.Art.Value) && StatusIstNichtTeilnahme(x.Status.Value)))
			{
				return null;
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Same three-valued pattern for results: true on any bestanden, else false on any
	/// nichtBestanden, else null. Example: a single entry with status teilgenommen gives null,
	/// because it has no result either way.
	/// </summary>
	private bool? HatBestanden(params Prüfungsarten[] arten)
	{
		if (!internalList.Any(x => arten.Contains(x.Art.Value) && StatusIstBestanden(x.Status.Value)))
		{
			if (!internalList.Any(x => arten.Contains(x.Art.Value) && StatusIstNichtBestanden(x.Status.Value)))
			{
				return null;
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Checks only that the types occur in the list. Status is ignored, so a planned-only exam
	/// still counts as relevant.
	/// </summary>
	private bool IstRelevant(params Prüfungsarten[] arten)
	{
		return internalList.Any(x => arten.Contains(x.Art.Value));
	}


	/// <summary>
	/// A graded outcome, whether passed or failed, implies the participant sat the exam, so both
	/// count as participation.
	/// </summary>
	private bool StatusIstTeilnahme(Prüfungsstatus status)
	{
		return status == Prüfungsstatus.teilgenommen ||
		       status == Prüfungsstatus.bestanden ||
		       status == Prüfungsstatus.nichtBestanden;
	}

	/// <summary>
	/// Geplant is grouped with nichtTeilgenommen, so an exam that is only planned makes
	/// HatTeilgenommen return false rather than null.
	/// </summary>
	private bool StatusIstNichtTeilnahme(Prüfungsstatus status)
	{
		return status == Prüfungsstatus.geplant ||
		       status == Prüfungsstatus.nichtTeilgenommen;
	}

	private bool StatusIstBestanden(Prüfungsstatus status)
	{
		return status == Prüfungsstatus.bestanden;
	}

	private bool StatusIstNichtBestanden(Prüfungsstatus status)
	{
		return status == Prüfungsstatus.nichtBestanden;
	}

	private bool StatusIstGeplant(Prüfungsstatus status)
	{
		return status == Prüfungsstatus.geplant;
	}



	/// <summary>
	/// Standard returns internalList in its stored order. Auf and Ab sort by Id.Number. The Datum
	/// and Zeitraum variants both sort by Datum.Date. Any other enum value throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public override IEnumerable<PrüfungToken> SortedList(DokuEinträgeSortierung SortOrder)
	{
		switch (SortOrder)
		{
			case DokuEinträgeSortierung.Standard:
				return internalList;
			case DokuEinträgeSortierung.Auf:
				return internalList.OrderBy(x => x.Id.Number);
			case DokuEinträgeSortierung.Ab:
				return internalList.OrderByDescending(x => x.Id.Number);
			case DokuEinträgeSortierung.DatumAuf:
			case DokuEinträgeSortierung.ZeitraumAuf:
				return internalList.OrderBy(x => x.Datum.Date);
			case DokuEinträgeSortierung.DatumAb:
			case DokuEinträgeSortierung.ZeitraumAb:
				return internalList.OrderByDescending(x => x.Datum.Date);
			default:
				throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null);
		}
	}

	/// <summary>
	/// Returns a new PrüfungenToken over the given data through the private constructor. primaryKey
	/// defaults to null when omitted.
	/// </summary>
	public override ITokenList<PrüfungToken> CreateInstance(Tokenizer tokenizer, IList<PrüfungToken> data, object primaryKey = null)
	{
		return new PrüfungenToken(tokenizer, data, primaryKey);
	}
}
