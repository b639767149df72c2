/*
 * Exposes exam results (Pruefungsergebnisse) as a placeholder token whose properties each wrap one
 * field of the current Entry in a typed token. LoadData reads all non-deleted results for one
 * TeilnahmeverlaufID into Data, sorted by date, and makes the latest one the current Entry.
 * GetValue then picks one result from Data, either by exam kind or by "letzte", and returns a new
 * token around it, so LoadData must run before a lookup with a parameter. The token cannot be
 * rendered as plain text and must be extended with a property.
 */
using Ql.Base;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Tokenizer;
using Raldero.Types.Enums;
using Priletra.life.data.Contracts.DocumentFieldsDataContract;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using System.Runtime;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
	[DataType("Prüfung", "Prüfungen")]
	[Description("Ruft ein Prüfung und deren Ergebnis ab. Geben Sie als Parameter die Art der Prüfung. Sie finden eine Liste in der Eigenschaft 'Art'.")]
	public class PrüfungToken :  EntryTokenBase<Pruefungsergebnisse>,
			IStringParameter1<PrüfungToken>, IStringParameter0
	{
		/// <summary>
		/// Holds every non-deleted result for the loaded key, oldest first by Datum. Only LoadData
		/// fills it, and every GetValue call with a non-empty parameter reads it.
		/// </summary>
		private Pruefungsergebnisse[] Data;
		/// <summary>
		/// These kinds take their display name from the entry's SonstigeBezeichnung instead of the
		/// kind name; see Bezeichnung.
		/// </summary>
		private Prüfungsarten[] SonstigePrüfungen = [Prüfungsarten.sSP, Prüfungsarten.mSP, Prüfungsarten.SP];

		[DontShowInReport]
		public override string PrimaryTokenname => "Prüfung";

		public PrüfungToken() { }

		public PrüfungToken(Tokenizer tokenizer) : base(tokenizer) { }

		public PrüfungToken(Tokenizer tokenizer, Pruefungsergebnisse Entry) : base(tokenizer, Entry) { }


		/// <summary>
		/// Returns the TeilnahmeverlaufID, the same key that LoadData filters on.
		/// </summary>
		public override long RequestPrimaryKey(Pruefungsergebnisse Entry)
		{
			return Entry.TeilnahmeverlaufID;
		}
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }
		[DontShowInReport]
		public override bool SupportsLoadData => true;
		[DontShowInReport]
		public override bool IsRootToken => false;

		[Description("Gibt die Art der Prüfung an. Folgende Arten gibt es:\r\n" +
		"                        HSA: Hauptschulabschlussprüfung - intelligent\r\n" +
		"                        pHSA: Primäre Hauptschulabschlussprüfung\r\n" +
		"                        wHSA: Wiederholung der Hauptschulabschlussprüfung\r\n" +
		"                        Probe: Probezeit\r\n" +
		"                        gAP1: Gestreckte Abschlussprüfung Teil 1 - intelligent\r\n" +
		"                        pgAP1: Primäre gestreckte Abschlussprüfung Teil 1\r\n" +
		"                        wgAP1: Wiederholung der gestreckten Abschlussprüfung Teil 1\r\n" +
		"                        gAP2: Gestreckte Abschlussprüfung Teil 2 - intelligent\r\n" +
		"                        pgAP2: Primäre gestreckte Abschlussprüfung Teil 2\r\n" +
		"                        wgAP2: Wiederholung der gestreckten Abschlussprüfung Teil 2\r\n" +
		"                        ZP: Zwischenprüfung - intelligent\r\n" +
		"                        pZP: Primäre Zwischenprüfung\r\n" +
		"                        wZP: Wiederholung der Zwischenprüfung\r\n" +
		"                        AP: Abschlussprüfung - intelligent\r\n" +
		"                        pAP: Primäre Abschlussprüfung\r\n" +
		"                        wAP: Wiederholung der Abschlussprüfung\r\n" +
		"                        GP: Gesellenprüfung - intelligent\r\n" +
		"                        pGP: Primäre Gesellenprüfung\r\n" +
		"                        wGP: Wiederholung der Gesellenprüfung\r\n" +
		"                        DTZ: Deutschtest\r\n" +
		"                        LiD: Leben in Deutschland\r\n" +
		"                        sSP: schriftliche, sonstige Prüfung\r\n" +
		"                        mSP: mündliche, sonstige Prüfung\r\n" +
		"                        SP: sonstige Prüfung")]
		public EnumToken<Prüfungsarten> Art
		{
			get { return new EnumToken<Prüfungsarten>(Entry?.Pruefungsart); }
		}

		[Description("Beinhaltet die Bezeichnung der Prüfung")]
		public TextToken Bezeichnung
		{
			// For sSP, mSP and SP the free-text SonstigeBezeichnung is used; every other kind, and
			// a token without an entry, falls back to Art's text or an empty string.
			get { return new TextToken(Entry != null && SonstigePrüfungen.Contains((Prüfungsarten)Entry.Pruefungsart) ? Entry.SonstigeBezeichnung : Art?.ToString() ?? string.Empty); }
		}

		[Description("Gibt den Status der Prüfung an.")]
		public EnumToken<Prüfungsstatus> Status
		{
			get { return new EnumToken<Prüfungsstatus>(Entry?.Status); }
		}

		[Description("Gibt den Tag der Prüfung an.")]
		public DatumToken Datum
		{
			get { return new DatumToken(Tokenizer, Entry?.Datum, "d"); }
		}

		[Description("Gibt an, ob es sich um eine wiederholte Prüfung handelt.")]
		public BoolToken Wiederholung
		{
			get
			{
				var pruefungsart = Entry?.Pruefungsart;
				return new BoolToken(IsWiederholung(pruefungsart == null ? null : (Prüfungsarten)pruefungsart.Value));
			}
		}

		[Description("Beinhaltet den Notenwert als Zahl bzw. die erreichten Punkte.")]
		public ZahlToken<double> Note
		{
			get { return new ZahlToken<double>(Entry?.Note); }
		}

		[Description("Beinhaltet die Notenangabe auf dem Zeugnis bzw. das Ergebnis des Sprachtests beim DTZ.")]
		public TextToken NoteAlpha
		{
			get { return new TextToken(Entry?.NoteAlpha); }
		}

		[Description("Gibt die maximal erreichbare Note der Prüfung an.")]
		public ZahlToken<double> NoteMax
		{
			get { return new ZahlToken<double>(Entry?.NoteMax); }
		}

		[Description("Beinhaltet Bemerkungen zur Prüfung.")]
		public TextToken Bemerkungen
		{
			get { return new TextToken(Entry?.Bemerkungen); }
		}

		private bool IsWiederholung(Prüfungsarten? pruefungsart)
		{
			// A kind counts as a repetition when some pair in PrüfungsartenMapping names it as its
			// Wiederholer.
			return StaticData.PrüfungsartenMapping.Any(x => x.Value.Wiederholer == pruefungsart);
		}

		/// <summary>
		/// The parameterless form returns a copy around the current Entry, just as GetValue does
		/// for an empty parameter.
		/// </summary>
		object IStringParameter0.GetValue()
		{
			return GetValue(null);
		}

		/// <summary>
		/// An empty parameter returns the current entry and "letzte" returns the result with the
		/// latest Datum. Anything else is read as a kind name with an optional p (primary) or w
		/// (repetition) prefix. Returns null when no result matches.
		/// </summary>
		public PrüfungToken GetValue(string Param1)
		{
			Pruefungsergebnisse entry = null;
			if (string.IsNullOrEmpty(Param1))
			{
				return new PrüfungToken(Tokenizer, Entry);
			}
			// Only the trimmed, exact lower-case word matches; "Letzte" is handled as a kind name
			// instead.
			if (string.CompareOrdinal(Param1.Trim(), "letzte") == 0)
			{
				entry = Data.OrderByDescending(x => x.Datum).FirstOrDefault();
				if (entry == null)
				{
					return null;
				}
			}
			else
			{
				// Probe also starts with p but is a kind of its own, so it is excluded from the
				// primary prefix and treated as an unprefixed kind.
				bool istPrimär = !string.Equals(Param1, "probe", StringComparison.OrdinalIgnoreCase) && Param1.StartsWith("p", true, System.Globalization.CultureInfo.CurrentCulture);
				bool istWiederholung = Param1.StartsWith("w", true, System.Globalization.CultureInfo.CurrentCulture);
				bool istOriginalArt = !istPrimär && !istWiederholung;

				// Strips the prefix to get the mapping key, e.g. "wgAP1" becomes "gAP1". TrimStart
				// removes every leading p or w, so "ppZP" also becomes "ZP".
				string StrPrArt = istOriginalArt ? Param1 : istPrimär ? Param1.TrimStart(['p', 'P']) : Param1.TrimStart(['w', 'W']);
				PrüfungsArtPaar PrArt;
				if (!StaticData.PrüfungsartenMapping.TryGetValue(StrPrArt, out PrArt))
				{
					// An unknown kind yields null when the tokenizer suppresses exceptions and an
					// ArgumentException otherwise.
					if (Tokenizer?.SuppressExceptions ?? false)
					{
						return null;
					}
					else
					{
						throw new ArgumentException($"Die Prüfungsart '{Param1}' existiert nicht.");
					}
				}
				// Unprefixed kinds that have a repetition kind, and every w-prefixed request,
				// first take the latest repetition. A p prefix skips this step and goes straight
				// to the primary kind.
				if ((istOriginalArt && PrArt.Wiederholer != null) || istWiederholung)
				{
					var wiederholung = Data.Where(x => x.Pruefungsart == (int?)PrArt.Wiederholer).ToArray();
					if (wiederholung.Any())
					{
						entry = wiederholung.OrderByDescending(x => x.Datum).First();
					}
				}

				// Falls back to the latest primary result, so "wZP" with no repetition on record
				// returns the primary ZP. If there is no primary result either, the result is
				// null.
				if (entry == null)
				{
					var prim = Data.Where(x => x.Pruefungsart == (int?)PrArt.Primär).ToArray();
					if (prim.Any())
					{
						entry = prim.OrderByDescending(x => x.Datum).First();
					}
					else
					{
						return null;
					}
				}
			}
			return new PrüfungToken(Tokenizer, entry);
		}

		public async override Task LoadData(object PrimaryKey)
		{
			this.PrimaryKey = PrimaryKey;
			await using var db = Tokenizer.NewDataContext();
			// Loads without change tracking and leaves out entries whose TechDaten mark them as
			// deleted.
			Data = await db.EntryBase
				.OfType<Pruefungsergebnisse>()
				.Where(x => x.TeilnahmeverlaufID == PrimaryKeyInt && !x.TechDaten.Geloescht)
				.OrderBy(x => x.Datum)
				.AsNoTracking()
				.ToArrayAsync();
			// Because Data is sorted by Datum ascending, the current Entry becomes the latest
			// result, or null when there is none.
			Entry = Data.LastOrDefault();
		}

		/// <summary>
		/// Returns null under SuppressExceptions and throws otherwise, which forces templates to
		/// pick a property such as .Note.
		/// </summary>
		public override string ToString()
		{
			if (Tokenizer?.SuppressExceptions ?? false)
			{
				return null;
			}
			else
			{
				throw new ArgumentException("Der Prüfung-Platzhalter muss erweitert werden, z.B. mit .Note.");
			}
		}
	}
}
