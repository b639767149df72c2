using Raldero.Types.Attributes;
using System.ComponentModel;
namespace Raldero.Types.Enums;
/// <summary>
/// Members are not in value order, and 21 is unused. UniqueValue marks which kinds are flagged as
/// unique; the flag is set per member and does not follow the BAMF or tax grouping, for example
/// BamfKursortkennung is false.
/// </summary>
public enum RefNrArten
{
	[UniqueValue(true)]
	[Description("BA-Kundennummer")]
	BAKundenNr = 1,
	[UniqueValue(true)]
	[Description("Kundennummer")]
	KundenNr = 2,
	[UniqueValue(true)]
	[Description("BAMF-Aktenzeichen")]
	BamfAz = 3,
	[UniqueValue(true)]
	[Description("BAMF-Aktenzeichen (Erstverfahren)")]
	BamfAzEV = 30,
	[UniqueValue(true)]
	[Description("BAMF-Aktenzeichen (Wiederholerverfahren)")]
	BamfAzWV = 31,
	[UniqueValue(true)]
	[Description("BAMF-Kennung")]
	BamfKennung = 4,
	[UniqueValue(false)]
	[Description("Losnummer")]
	LosNr = 5,
	[UniqueValue(false)]
	[Description("Laufende Losnummer")]
	LfdLosNr = 6,
	[UniqueValue(true)]
	[Description("BAMF-Kurskennung")]
	BamfKurskennung = 7,
	[UniqueValue(true)]
	[Description("BAMF-Kursplanungskennung")]
	BamfKursplankennung = 29,
	[UniqueValue(false)]
	[Description("BAMF-Kursortkennung")]
	BamfKursortkennung = 13,
	[UniqueValue(true)]
	[Description("ABH-Aktenzeichen")]
	AbhAz = 14,
	[UniqueValue(true)]
	[Description("BVA-Aktenzeichen")]
	BvaAz = 15,
	[UniqueValue(false)]
	[Description("TGS-Aktenzeichen")]
	TgsAz = 16,
	[UniqueValue(false)]
	[Description("Vergabenummer")]
	VergabeNr = 8,
	[UniqueValue(true)]
	[Description("Aktenzeichen")]
	Aktenzeichen = 9,
	[UniqueValue(true)]
	[Description("Debitorennummer")]
	DebitorNr = 10,
	[UniqueValue(true)]
	[Description("Kreditorennummer")]
	KreditorNr = 11,
	[UniqueValue(true)]
	[Description("Personalnummer")]
	Personalnummer = 12,
	/// <summary>
	/// Sonstige is 0, so a default value means a user-defined reference kind and is not unique.
	/// </summary>
	[UniqueValue(false)]
	[Description("Benutzerdefinierte Referenznummernart")]
	Sonstige = 0,
	[UniqueValue(true)]
	[Description("Betriebsnummer")]
	Betriebsnummer = 17,
	[UniqueValue(true)]
	[Description("GKV-Betriebsnummer")]
	GkvBetriebsnummer = 18,
	[UniqueValue(true)]
	[Description("Steuernummer")]
	SteuerNr = 19,
	[UniqueValue(true)]
	[Description("Umsatzsteuer-Identifikationsnummer")]
	UStIdNr = 20,
	[UniqueValue(true)]
	[Description("Arbeitsamtnummer")]
	BANr = 22,
	[UniqueValue(false)]
	[Description("Auftragsnummer")]
	AuftragsNr = 23,
	[UniqueValue(false)]
	[Description("Registerinformationen")]
	Register = 24,
	[UniqueValue(false)]
	[Description("D-U-N-S Nummer")]
	DUNS = 25,
	[UniqueValue(false)]
	[Description("GLN-Nummer")]
	GLN = 26,
	[UniqueValue(false)]
	[Description("SWIFT (BIC)")]
	SWIFT = 27,
	[UniqueValue(false)]
	[Description("Institutionskennzeichen")]
	Institutionskennzeichen = 28,
	[UniqueValue(false)]
	[Description("Bildungsanbieter-ID")]
	BildungsanbieterID = 32,
	[UniqueValue(false)]
	[Description("Leitweg-ID")]
	LeitwegID = 33,
	[UniqueValue(false)]
	[Description("Bestellnummer")]
	Bestellnummer = 34,
	[UniqueValue(false)]
	[Description("Projektnummer")]
	Projektnummer = 35,
	[UniqueValue(false)]
	[Description("Vertragnummer")]
	Vertragsnummer = 36,
	[UniqueValue(false)]
	[Description("Bedarfsgemeinschaftsnummer")]
	Bedarfsgemeinschaftsnummer = 37,
}
