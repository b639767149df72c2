/*
 * Picks how reference numbers are generated; Numeric, at 2, lacks the Display2 name the other two
 * carry.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum ReferenceNumberGenerationMode
{
	[Display2(Name = "fortlaufende Nummerierung")]
	Continuously = 0,
	[Display2(Name = "alphabetisch gruppierte Nummerierung")]
	Alphabetical = 1,
	Numeric = 2
}
