/*
 * Names three operating states of a database, each with short and long Display names and an icon;
 * values start at 1, so the default 0 matches no member.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
	public enum PriletraDbStatus
	{
		[Display(ShortName = "On", Name = "Online"), EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
		Online = 1,
		[Display(ShortName = "Off", Name = "Offline"), EnumIcon("button-cancel-small")]
		Offline = 2,
		[Display(ShortName = "S", Name = "Stillgelegt"), EnumIcon("button-remove-gray-small")]
		Stillgelegt = 3,
	}
}
