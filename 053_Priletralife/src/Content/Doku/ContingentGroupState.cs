/*
 * Four contingent group states with explicit values 0 to 3, each carrying an icon, a brush
 * resource key and a German short and long display name.
 */
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Doku
{
    public enum ContingentGroupState
    {
		[EnumIcon("button-remove-gray-small", IconBrushRessourceKey = "QlGrayDark")]
		[Display2(ShortName ="N", Name = "Nicht erfasst")]
		Free = 0,

		[EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
		[Display2(ShortName = "OK", Name = "Akzeptiert")]
		Ok =1,

		[EnumIcon("warning-small", IconBrushRessourceKey = "QlRedDark")]
		[Display2(ShortName = "NOK", Name = "Handlungsbedarf")]
		ActionRequired =2,

		/// <summary>
		/// Canceled shares the short name NOK with ActionRequired; only the icon and the long name
		/// tell them apart.
		/// </summary>
		[EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
		[Display2(ShortName = "NOK", Name = "Abgelehnt oder gelöscht")]
		Canceled =3,
	}
}
