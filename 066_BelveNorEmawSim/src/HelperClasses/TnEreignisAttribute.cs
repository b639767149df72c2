/*
 * Marks enum fields; IsTnEreignis reports whether a non-null enum value's named field carries this
 * attribute.
 */
using System;


namespace BelveNor.EmawSim.HelperClasses
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class TnEreignisAttribute : Attribute
	{
		public static bool IsTnEreignis(Enum EreignisTyp)
		{
			return EreignisTyp != null && EreignisTyp.GetType().GetField(EreignisTyp.ToString())!.IsDefined(typeof(TnEreignisAttribute), true);
		}
	}
}
