/*
 * Processing state of an invoice; only Progress, Done and Storno carry Display names and icons
 * with brush keys.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungStatus
{
	[Display(ShortName = "B", Name = "In Bearbeitung"), 
	 EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
	Progress = 0,
	[Display(ShortName = "V", Name = "Verarbeitet"), 
	 EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
	Done = 1,
	[Display(ShortName = "X", Name = "Storniert"), 
	 EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
	Storno = 2,
	/// <summary>
	/// Values 3 to 10 have no attributes, and Progress at 0 is the default.
	/// </summary>
	Abgeschlossen = 3,
	Aktiv = 4,
	Draft = 5,
	Festgeschrieben = 6,
	OK = 7,
	ready = 8,
	Storniert = 9,
	Verarbeitet = 10
}
