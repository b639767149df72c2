/*
 * Marks enum members as reference events. IsBezugEreignis checks through reflection whether a
 * value's member carries the mark, and gives false for null.
 */
using System;

namespace BelveNor.EmawSim.HelperClasses;

/// <summary>
///     Attribut für die Markierung von Bezugsereignissen
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class BezugEreignisAttribute : Attribute
{
	#region public/internal Methods

	public static bool IsBezugEreignis(Enum EreignisTyp) =>
		EreignisTyp != null && EreignisTyp.GetType().GetField(EreignisTyp.ToString())
			.IsDefined(typeof(BezugEreignisAttribute), true);

	#endregion
}
