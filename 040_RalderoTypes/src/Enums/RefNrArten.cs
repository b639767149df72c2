/*
 * Kinds of reference numbers kept for people, organisations, courses and contracts, such as
 * customer, file, tax and registry numbers. Members with values 0 to 37 each carry a UniqueValue
 * flag and a German Description; code reading UniqueValue decides what true or false enforces.
 * Members from 38 on carry no attributes apart from the last, which has a Description.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
namespace Raldero.Types.Enums;
public enum RefNrArten
{
	/// <summary>
	/// Declaration order is not value order: BamfAzEV 30 and BamfAzWV 31 sit after BamfAz 3, and
	/// Sonstige 0 appears late, so sort by value or Description, not by position.
	/// </summary>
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
	/// <summary>
	/// LosNr and LfdLosNr are marked UniqueValue(false), while the BAMF file numbers around them
	/// are marked true.
	/// </summary>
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
	/// Sonstige is 0, the default, so an unset RefNrArten reads as this user-defined kind.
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
	/// <summary>
	/// No member takes value 21; BANr follows UStIdNr 20 at 22, and a cast of 21 gives an unnamed
	/// value.
	/// </summary>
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
	/// <summary>
	/// From ABH_Aktenzeichen on, values run consecutively 38 to 118; several names resemble earlier
	/// members, for example Kundennummer 78 and KundenNr 2, but are distinct values, so name-based
	/// parsing must use the exact spelling.
	/// </summary>
	ABH_Aktenzeichen = 38,
	ABHAktenzeichen = 39,
	Abschnitt_BAMF = 40,
	Auftrag = 41,
	AuftragNr = 42,
	Auftragsnummer = 43,
	AuslaenderbehoerdenAktenzeichen = 44,
	AzAuftraggeber = 45,
	BAMF_Aktenzeichen = 46,
	BAMF_Aktenzeichen_EV = 47,
	BAMF_Aktenzeichen_WV = 48,
	BAMF_Traegerkennung = 49,
	BamfAktenzeichen = 50,
	BAMFAktenzeichen = 51,
	BamfLiD = 52,
	BamfPruefungskennung = 53,
	BAS = 54,
	Bewerber = 55,
	Bildungsträgerintern = 56,
	BundesverwaltungsamtAktenzeichen = 57,
	BVA_Aktenzeichen = 58,
	BVAAktenzeichen = 59,
	Customer = 60,
	Deb = 61,
	Debitoren = 62,
	DebitorenNr = 63,
	Debitorennummer = 64,
	EZR = 65,
	Fremdaz = 66,
	Handelsregister = 67,
	IndividuelleSynchronisationsnummer = 68,
	Jobcenter = 69,
	Kontaktliste = 70,
	Kostenträger_Betriebsnummer = 71,
	Kred = 72,
	Kreditoren = 73,
	KreditorenNr = 74,
	Kreditorennummer = 75,
	Kunde = 76,
	kunde_kreditor = 77,
	Kundennummer = 78,
	Kurskennung = 79,
	Kursleiter2 = 80,
	KURSNET_LSNR = 81,
	KURSNET_NTIN = 82,
	KURSNET_SSNR = 83,
	Kursnummer_BAMF = 84,
	KursortNr = 85,
	Kursträger_Zertifizierungskennziffer = 86,
	LfdLosnummer = 87,
	Los = 88,
	LosLfdNr = 89,
	LosLfdNummer = 90,
	Losnummer = 91,
	LosNummer = 92,
	Mandant = 93,
	MassnahmeNrVerfahren = 94,
	Mitarbeiter = 95,
	OEkurs = 96,
	Person = 97,
	Personalliste = 98,
	Personenkennziffer = 99,
	Personenprovisionsnummer = 100,
	Prüfungskennung = 101,
	RechtskreisKennzeichen = 102,
	RefNrn_da_Debitorennummer = 103,
	RefNrn_da_Kreditorennummer = 104,
	SAPNummer = 105,
	Steuer_FA = 106,
	Steuernummer = 107,
	Teilnehmer = 108,
	TGS_Aktenzeichen = 109,
	TGSAktenzeichen = 110,
	UnternehmenPraktikant = 111,
	Vendor = 112,
	Vergabe = 113,
	VergabeNummer = 114,
	VertragsNrK = 115,
	Vg_nummer = 116,
	/// <summary>The customer number a contract's customer has at the contract partner (read when Kundennummer is empty).</summary>
	EditohKundennummer = 117,
	/// <summary>
	/// Only this member after 37 carries a Description, so Description lookups for 38 to 117 find
	/// none.
	/// </summary>
	[Description("Sammelkonto in der Debitorenbuchhaltung")]
	SammelkontoInDebitorenbuchhaltung = 118
}
