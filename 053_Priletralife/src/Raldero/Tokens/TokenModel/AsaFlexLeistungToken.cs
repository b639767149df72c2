/*
 * Exposes one recorded service in AsA flex billing mode as a report token. It ties
 * LeistungBaseToken to the AsA flex person and group view models, names its primary token, and
 * supplies a caption for list output.
 */
using System.Collections.Generic;
using Raldero.Types.Attributes;
using Priletra.life.Content.Doku.Leistungserfassung;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Beinhaltet die Angaben zu eine Leistung im AsA flex-Abrechnungsmodus.
	/// </summary>
	[DataType("AsA-Leistung", "AsA-Leistungen")]
	[Description("Hiermit können Sie die Angaben von erfassten Leistungen im AsA flex-Abrechnungsmodus abrufen.")]
	public class AsaFlexLeistungToken : LeistungBaseToken<AsaFlexLeistungPersonViewModel, AsaFlexLeistungGroupViewModel>,
		ISupportsListToken
	{
		/// <summary>
		/// Gibt den Namen des zugehörigen Primärtoken zurück.
		/// </summary>
		[DontShowInReport]
		public override string PrimaryTokenname => "LeistungTnAsaFlex";

		public AsaFlexLeistungToken(Tokenizer tokenizer) : base(tokenizer)
		{

		}

		public AsaFlexLeistungToken(Tokenizer tokenizer, IEnumerable<AsaFlexLeistungPersonViewModel> AllEntries, AsaFlexLeistungPersonViewModel Data) : base(tokenizer, AllEntries, Data)
		{

		}

		/// <summary>
		/// Joins Bezeichnung and ZeitraumAnzeige, so "Kurs" and "März" give "Kurs (März)". When
		/// Entry is null, both parts concatenate as empty strings and the result is " ()".
		/// </summary>
		public string GetListItemDisplayText() =>
			Entry?.Bezeichnung + " (" + Entry?.ZeitraumAnzeige + ")";
	}
}
