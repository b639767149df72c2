/*
 * Exposes a person's placement data as report fields, taken from a TeilnehmerInfos object passed
 * in at construction rather than loaded by key. Each property wraps one field of that object in a
 * new token on every read. Only Einrichtung goes to storage, resolving a KontaktToken from the
 * stored facility ID.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Raldero.Types;
using Raldero.Types.Attributes;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;

namespace Raldero.Tokens.TokenModel
{
	[DataType("Einrichtung Unterbringung", "Einrichtungen Unterbringung")]
	[DescriptionAttribute("Beinhaltet die Daten der Einrichtung, in der jemand untergebracht ist.")]
	public class UnterbringungToken : TokenBase
	{
		/// <summary>
		/// Null when built with the single-argument constructor; then every value token wraps null
		/// and Einrichtung returns null.
		/// </summary>
		private TeilnehmerInfos? Zusatzinfos;

		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

		public UnterbringungToken(Tokenizer Tokenizer) : base(Tokenizer)
		{
		}

		public UnterbringungToken(Tokenizer Tokenizer, TeilnehmerInfos Infos) : this(Tokenizer)
		{
			Zusatzinfos = Infos;
		}

		[DontShowInReport]
		public override string PrimaryTokenname => "Unterbringung";

		[DontShowInReport]
		public override bool SupportsLoadData => false;

		[DontShowInReport]
		public override bool IsRootToken => false;

		[DescriptionAttribute("Beinhaltet die Einrichtung, in der die Unterbringung stattfindet.")]
		[LazyLoading]
		[IgnoreProperties(true)]
		public KontaktToken? Einrichtung
		{
			get
			{
				if (this.Zusatzinfos?.UnterbringungEinrichtungID is null)
				{
					return null;
				}

				var prop = new KontaktToken(this.Tokenizer);
				// Blocks the getter until the contact has loaded; each read builds and loads a new
				// KontaktToken, as this getter keeps no result.
				Task.Run(async () => await prop.LoadData(this.Zusatzinfos.UnterbringungEinrichtungID.Value)).Wait();
				return prop;
			}
		}

		[DescriptionAttribute("Gibt die Art der Unterbringung an.")]
		public EnumToken<Raldero.Types.Enums.Unterbringungsform> Unterbringungsform => new(this.Zusatzinfos?.Unterbringungsform);

		[DescriptionAttribute("Gibt den Zeitraum für die Unterbringung an.")]
		public ZeitraumToken Zeitraum => new(this.Zusatzinfos?.UnterbringungZeitraum, "d");

		[DescriptionAttribute("Beinhaltet das Haus der Unterbringung.")]
		public TextToken Haus => new(this.Zusatzinfos?.UnterbringungHaus);

		[DescriptionAttribute("Beinhaltet die Einheit der Unterbringung.")]
		public TextToken Einheit => new(this.Zusatzinfos?.UnterbringungEinheit);

		[DescriptionAttribute("Beinhaltet das Zimmer der Unterbringung.")]
		public TextToken Zimmer => new(this.Zusatzinfos?.UnterbringungZimmer);

		[DescriptionAttribute("Beinhaltet den Gruppenleiter der Unterbringung.")]
		public TextToken Gruppenleiter => new(this.Zusatzinfos?.UnterbringungGruppenleiter);

		/// <summary>
		/// Loads nothing, matching SupportsLoadData being false; the data arrives through the
		/// constructor instead.
		/// </summary>
		public override Task LoadData(object PrimaryKey)
		{
			return Task.CompletedTask;
		}

		public override string ToString()
		{
			// Reading Einrichtung here triggers its contact load, so converting to text costs a
			// lookup; yields null when no facility ID is set.
			return this.Einrichtung?.ToString() ?? null;
		}
	}
}
