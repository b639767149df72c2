/*
 * Kinds of invoice line items; Produkt through Seitenwechsel carry a Display2 name, short name and
 * description, and Produkt at 0 is the default.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungspositionArten
{
	[Display2(Name = "Produkt", ShortName = "PR", Description = "Die Position ist von einem Produkt abhängig.")]
	Produkt = 0,
	[Display2(Name = "Manuell", ShortName = "M", Description = "Die Eingabe der Daten erfolgt manuell.")]
	Manuell = 1,
	[Display2(Name = "Text", ShortName = "TX", Description = "Diese Positionsart ermöglicht die Eingabe von Freitext.")]
	Textposition = 2,
	[Display2(Name = "Kommentar", ShortName = "KO", Description = "Ein einfacher Freitext als Kommentar.")]
	Kommentar = 3,
	[Display2(Name = "Seitenumbruch", ShortName = "SU", Description = "An der Stelle dieser Position wird ein Seitenwechsel durchgeführt, sofern dieser unterstützt wird.")]
	Seitenwechsel = 4,
	/// <summary>
	/// Values 5 to 12 have no attributes; Seitenumbruch 9 and Text 10 are separate values from
	/// Seitenwechsel 4 and Textposition 2.
	/// </summary>
	Betestellung = 5,
	Gruppenwechsel = 6,
	Posten = 7,
	PostenOhneProdReferenz = 8,
	Seitenumbruch = 9,
	Text = 10,
	Textbaustein = 11,
	Zwischensumme = 12
}
