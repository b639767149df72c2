using System.Collections.Generic;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Beinhaltet die Angaben zu eine Leistung im Abrechnungsmodus LBR.
	/// </summary>
	[DataType("LBR-Leistung", "LBR-Leistungen")]
	[Description("Hiermit können Sie die Angaben von erfassten Leistungen im Abrechnungsmodus LBR abrufen.")]
	public class LbrLeistungToken : LeistungBaseToken<LbrLeistungPersonViewModel, LbrLeistungGroupViewModel>,
		ISupportsListToken
	{
		/// <summary>
		/// Gibt den Namen des zugehörigen Primärtoken zurück.
		/// </summary>
		[DontShowInReport]
		public override string PrimaryTokenname => "LeistungTnLbr";

		/// <summary>
		/// Used when the token is created as a primary token without an entry.
		/// </summary>
		public LbrLeistungToken(Tokenizer tokenizer) : base(tokenizer)
		{

		}

		/// <summary>
		/// Creates the token for one entry together with all entries of the same set, which the
		/// base class uses.
		/// </summary>
		public LbrLeistungToken(Tokenizer tokenizer, IEnumerable<LbrLeistungPersonViewModel> AllEntries, LbrLeistungPersonViewModel Data) : base(tokenizer, AllEntries, Data)
		{

		}

		/// <summary>
		/// Der Text-Token für den Leistungscode.
		/// </summary>
		[Description("Gibt den Leistungscode an, wenn es sich um eine Reha-Leistung nach LBR handelt.")]
		public TextToken Code => new TextToken(Entry?.LbrCode);

		/// <summary>
		/// Der Enumwert-Token für die Gruppengröße.
		/// </summary>
		[Description("Gibt die Art der Leistungserbringung und die Gruppengröße mit seinem LBR-Code an.")]
		public EnumToken<Raldero.Types.Enums.LbrArten> GruppeCode => new EnumToken<Raldero.Types.Enums.LbrArten>(Entry?.LbrArt);

		/// <summary>
		/// Der Enumwert-Token für die Dauer der Leistungserbringung.
		/// </summary>
		[Description("Gibt die Dauer der Leistungserbringung mit seinem LBR-Code an.")]
		public EnumToken<Raldero.Types.Enums.LbrDauerEnum> DauerCode => new EnumToken<Raldero.Types.Enums.LbrDauerEnum>(Entry?.LbrDauer);

		/// <summary>
		/// Der Enumwert-Token für den LBR-Übertragungsstatus.
		/// </summary>
		[Description("Gibt den Übermittlungsstatus an, wenn es sich  um eine Reha-Leistung nach LBR handelt.")]
		public EnumToken<Raldero.Types.Enums.LbrStatus> TransferStatus => new EnumToken<Raldero.Types.Enums.LbrStatus>(Entry?.LbrÜbermittlungStatus);

		/// <summary>
		/// Der Text-Token für den Benutzer der LBR-Übertragung.
		/// </summary>
		[Description("Gibt den Benutzer an, der die Übermittlung durchgeführt hat, wenn es sich  um eine Reha-Leistung nach LBR handelt.")]
		public TextToken TransferBenutzer => new TextToken(Entry?.LbrÜbermittlungUser);

		/// <summary>
		/// Der Datum-Token für Datum und Uhrzeit der LBR-Übertragung.
		/// </summary>
		[Description("Gibt Datum und Uhrzeit an der Übermittlung an, wenn es sich  um eine Reha-Leistung nach LBR handelt.")]
		public DatumToken TransferZeit => new DatumToken(Entry?.LbrÜbermittlungZeit, "d");

        /// <summary>
        /// Gibt den Anzeigetext für die Leistung zurück.
        /// </summary>
        public string GetListItemDisplayText() =>
            Entry?.Bezeichnung + " (" + Entry?.ZeitraumAnzeige + ")";
    }
}
