/*
 * Lists the five ways a gender distribution can be chosen, values 0 to 4, each with a long and a
 * short display label.
 */
using Raldero.Types.Attributes;

namespace BelveNor.EmawSim.Enumerationen
{
	public enum Geschlechtsverteilung
	{
		[Display2(Name = "Relativ Ausgeglichen", ShortName = "Ausgeglichen")]
		Ausgeglichen = 0,
		[Display2(Name = "Nur Männer", ShortName = "Nur Männer")]
		NurMänner = 1,
		[Display2(Name = "Nur Frauen", ShortName = "Nur Frauen")]
		NurFrauen = 2,
		[Display2(Name = "Zufällig", ShortName = "Zufällig")]
		Zufällig = 3,
		[Display2(Name = "Prüfungsquoten genau erfüllen", ShortName = "Quoten genau")]
		PrüfungsquotenGenauErfüllen = 4,
	}
}
