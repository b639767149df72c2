/*
 * Tracks an exam entry from planned through attended to passed or failed; every member carries a
 * Display name and short name, an icon with a brush key, and a Description repeating the name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum Prüfungsstatus
{
	/// <summary>
	/// geplant is 0 and so the default; teilgenommen and bestanden share the completed icon and
	/// differ only by brush key, as do the two cancelled states.
	/// </summary>
	[Display(ShortName = "G", Name = "geplant"),
	EnumIcon("progress-simple", IconBrushRessourceKey = "QlYellowDark")]
	[Description("geplant")]
    geplant = 0,

	[Display(ShortName = "T", Name = "teilgenommen"),
	EnumIcon("completed-simple", IconBrushRessourceKey = "QlYellowDark")]
	[Description("teilgenommen")]
	teilgenommen = 1,
    
	[Display(ShortName = "NT", Name = "nicht teilgenommen"),
	EnumIcon("cancelled-simple", IconBrushRessourceKey = "QlGrayMedium")]
	[Description("nicht teilgenommen")]
	nichtTeilgenommen = 2,
    
	[Display(ShortName = "B", Name = "bestanden"),
	EnumIcon("completed-simple", IconBrushRessourceKey = "QlGreenDark")]
	[Description("bestanden")]
	bestanden = 3,
    
	[Display(ShortName = "NB", Name = "nicht bestanden"),
	EnumIcon("cancelled-simple", IconBrushRessourceKey = "QlRedDark")]
	[Description("nicht bestanden")]
	nichtBestanden = 4,
}
