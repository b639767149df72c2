using System;

namespace BelveNor.EmawSim.HelperClasses;

/// <summary>
/// The event attributes (<see cref="BezugEreignisAttribute"/>, <see cref="TnEreignisAttribute"/>, <see cref="EmawTypAttribute"/>,
/// <see cref="AblaufDescriptionAttribute"/>) read as extension methods of an event type, as the wizard and the measure page call
/// them. No type (null) has none of the markers and no names.
/// </summary>
public static class EreignisExtensions
{
    public static bool IsBezugEreignis(this Enum Ereignis) => BezugEreignisAttribute.IsBezugEreignis(Ereignis);

    public static bool IsTnEreignis(this Enum Ereignis) => Ereignis != null && TnEreignisAttribute.IsTnEreignis(Ereignis);

    public static string GetEmawBezeichnung(this Enum Ereignis) => Ereignis == null ? null : EmawTypAttribute.GetEmawBezeichnung(Ereignis);

    public static string GetEmawTyp(this Enum Ereignis) => Ereignis == null ? null : EmawTypAttribute.GetEmawTyp(Ereignis);

    public static string GetDescription(this Enum Ereignis) => Ereignis == null ? null : AblaufDescriptionAttribute.GetDescription(Ereignis);
}
