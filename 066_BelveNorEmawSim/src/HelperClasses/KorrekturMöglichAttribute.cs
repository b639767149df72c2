using System;

namespace BelveNor.EmawSim.HelperClasses
{
    /// <summary>
    /// Dient zur Anzeige welche EMAW-Ereignisse richtig gestaltet sind und welche nicht.
    /// EMAW-Ereignisse mit diesem Attribut können wie sie sind ins EMAW-System übermittelt werden.
    /// EMAW-Ereignisse ohne diesem Attribut müssen bearbeitet werden, sodass die verschiedenen Anwendungsfälle
    /// der EMAW-Ereignisse berücksichtigt werden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class KorrekturMöglichAttribute : Attribute
    {

        /// <summary>
        /// True only for enum values whose field carries this attribute; a null value gives false.
        /// </summary>
        public static bool IstKorrigierbar(Enum EreignisTyp)
        {
            return EreignisTyp is not null && EreignisTyp.GetType().GetField(EreignisTyp.ToString()).IsDefined(typeof(KorrekturMöglichAttribute), true);
        }
    }
}
