/*
 * Names the kinds of element treated as unsupported, values 1 to 13, each with a German name and a
 * short code through Display2; since no member is 0, default(UnsupportedElementType) names none of
 * them.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Library.Templates;

public enum UnsupportedElementType
{
	[Display2(Name = "Textfeld", ShortName = "TB")]
	TextBox = 1,
	[Display2(Name = "Kombinationsfeld", ShortName = "CB")]
	ComboBox = 2,
	[Display2(Name = "Kontrollkästchen", ShortName = "CH")]
	CheckBox = 3,
	[Display2(Name = "Optionsfeld", ShortName = "RB")]
	RadioButton = 4,
	[Display2(Name = "Drehfeld", ShortName = "SP")]
	Spinner = 5,
	[Display2(Name = "Datumsfeld", ShortName = "DT")]
	Date = 6,
	[Display2(Name = "Zahlenfeld", ShortName = "Z")]
	Number = 7,
	[Display2(Name = "Barcodefeld", ShortName = "BC")]
	Barcode = 8,
	[Display2(Name = "Bildfeld", ShortName = "B")]
	Image = 9,
	[Display2(Name = "Listenfeld", ShortName = "LST")]
	List = 10,
	/// <summary>
	/// MergeField (11) and DocVariable (12) share names with ContentTypes members whose values are
	/// 22 and 23, so converting between the two enums needs a mapping by member, not a numeric
	/// cast.
	/// </summary>
	[Display2(Name = "Datenfeld", ShortName = "MF")]
	MergeField = 11,
	[Display2(Name = "Variable", ShortName = "VAR")]
	DocVariable = 12,
	[Display2(Name = "Wiederholungsabschnitt", ShortName = "WDH")]
	RepeatingSection = 13
}
