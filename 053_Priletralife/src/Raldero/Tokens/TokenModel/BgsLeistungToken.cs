/*
 * Exposes one recorded service in Bildungsgutschein billing mode as a report token, over the same
 * view models as the AVGS token. Gutschein builds a new nested token on each access. It casts the
 * entry's voucher to BgsItem with as, so a missing entry or an AVGS voucher yields a token built
 * on null.
 */
using System.Collections.Generic;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Attributes;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Beinhaltet die Angaben zu eine Leistung im Abrechnungsmodus Bildungsgutschein.
	/// </summary>
	[DataType("BGS-Leistung", "BGS-Leistungen")]
	[Description("Hiermit können Sie die Angaben von erfassten Leistungen im Abrechnungsmodus Bildungsgutschein abrufen.")]
	public class BgsLeistungToken : LeistungBaseToken<GsLeistungPersonViewModel, GsLeistungGroupViewModel>,
		ISupportsListToken
	{
		/// <summary>
		/// Gibt den Namen des zugehörigen Primärtoken zurück.
		/// </summary>
		[DontShowInReport]
		public override string PrimaryTokenname => "LeistungTnBgs";

		public BgsLeistungToken(Tokenizer tokenizer) : base(tokenizer)
		{

		}

		public BgsLeistungToken(Tokenizer tokenizer, IEnumerable<GsLeistungPersonViewModel> AllEntries, GsLeistungPersonViewModel Data) : base(tokenizer, AllEntries, Data)
		{

		}

		/// <summary>
		/// Der TnBgsItem-Token Gutscheindaten.
		/// </summary>
		[Description("Beinhaltet die Angaben zum Bildungsgutschein.")]
		public TnBgsItemToken Gutschein => new TnBgsItemToken(Tokenizer, Entry?.Gutschein as Priletra.life.data.EnhancedProperties.TnEnhancedProperties.BgsItem);
        /// <summary>
        /// Gives Bezeichnung followed by ZeitraumAnzeige in parentheses, for example "Kurs (März)".
        /// It gives " ()" when Entry is null.
        /// </summary>
        public string GetListItemDisplayText() =>
            Entry?.Bezeichnung + " (" + Entry?.ZeitraumAnzeige + ")";
    }
}
