/*
 * Tells which kind of record an invoice matter refers to, such as a participation, person, order
 * or membership; the first six members carry a Display2 name, short name and description.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungKontext
{
	[Display2(Name = "Teilnahme", ShortName = "Tn", Description = "Der Sachverhalt bezieht sich auf eine Teilnahme.")]
	Teilnahme = 0,
	[Display2(Name = "Person", ShortName = "P", Description = "Der Sachverhalt bezieht sich auf eine Person (z.B. Teilnehmer, Mitarbeiter).")]
	Person = 1,
	[Display2(Name = "Auftrag", ShortName = "A", Description = "Der Sachverhalt bezieht sich auf einen Auftrag.")]
	Auftrag = 2,
	/// <summary>
	/// No member has value 3, so Auftrag 2 is followed by Mitgliedschaft 4 and a cast of 3 yields
	/// an unnamed value.
	/// </summary>
	[Display2(Name = "Mitgliedschaft", ShortName = "Mg", Description = "Der Sachverhalt bezieht sich auf eine Mitgliedschaft.")]
	Mitgliedschaft = 4,
	[Display2(Name = "AGH-Abrechnung", ShortName = "AGH", Description = "Der Sachverhalt bezieht sich auf eine AGH-Abrechnung.")]
	AghAbrechnung = 5,
	[Display2(Name = "Leistung", ShortName = "LST", Description = "Der Sachverhalt bezieht sich auf abgerechnet Leistung.")]
	Leistung = 6,
	/// <summary>
	/// Values 7 to 17 carry no attributes; Teilnahmeverlauf 16 and TeilnahmeVerlauf 17 are two
	/// distinct values.
	/// </summary>
	Abrechnung = 7,
	AghAbrechnungPersonenBezogen = 8,
	AuftragAIS = 9,
	Behoerde = 10,
	Datenabrechnung = 11,
	Einsatz = 12,
	Massnahme = 13,
	Ratenkauf = 14,
	Sachleistung = 15,
	Teilnahmeverlauf = 16,
	TeilnahmeVerlauf = 17
}
