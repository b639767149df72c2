/*
 * Lists the setup stages a database passes through, with a German Display name on the first nine
 * members; the rest carry no attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
	public enum PriletraDbEinrichtungszustände
	{
		[Display(Name = "Betriebsbereite QL5-Datenbank.")]
		Old,

		[Display(Name = "Noch keine physische Datenbank vorhanden.")]
		None,

		[Display(Name = "Datenbank erstellt, keine Struktur.")]
		Created,

		[Display(Name = "Struktur eingespielt, keine Daten.")]
		Structure,

		[Display(Name = "Automatische Ersteinrichtung durchgeführt.")]
		AutoMandant,

		[Display(Name = "Standarddaten eingespielt.")]
		StandardData,

		[Display(Name = "Berichtsdefinitonen eingespielt")]
		StandardReportData,

		[Display(Name = "Datenbank bereit für manuelle Ersteinrichtung.")]
		ReadyForReview,

		[Display(Name = "Datenbank bereitgestellt.")]
		ReadyForUse,
		/// <summary>
		/// Old through ReadyForUse take implicit values 0 to 8, so explicit 9 follows on without
		/// collision; Old, as 0, is the default.
		/// </summary>
		Einrichtung = 9,
		KeineDatenbank = 10,
		MitErstellterStruktur = 11,
		MitImportiertenStdDaten = 12,
		MitQuallilifeDatenbank = 13,
		MitStandardDatenDefinitionen = 14,
		RollWestfalenLippeEinrichtung = 15
	}
}
