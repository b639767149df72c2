/*
 * Names kinds of invoice configuration entries, the first six with a Display2 name;
 * Nummernkreislauf at 6 carries none and is a separate value from Nummerkreislauf at 0.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum RechnungKonfigArten
	{
		[Display2(Name = "Nummerkreislauf")]
		Nummerkreislauf = 0,
		[Display2(Name = "Standard-Betreff")]
		StandardTitel = 1,
		[Display2(Name = "Standard-Text")]
		StandardText = 2,
		[Display2(Name = "Standard-Fußtext")]
		StandardFußtext = 3,
		[Display2(Name = "Standard-Mail-Betreff")]
		StandardMailSubject = 4,
		[Display2(Name = "Standard-Mail-Text")]
		StandardMailBody = 5,
		Nummernkreislauf = 6
	}
}
