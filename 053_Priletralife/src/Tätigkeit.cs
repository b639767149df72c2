/*
 * Plain data record of an integer ID, several code and label strings, and a state whose enum
 * members carry German descriptive texts in Description attributes.
 */
using System.ComponentModel;

namespace Priletra.life
{
    public class Tätigkeit
    {
        public int DKZID { get; set; }
        public string CodeNr { get; set; }
        public string KIdB2010 { get; set; }
        /// <summary>
        /// A new instance starts with Zustand 0, which matches no enum member, so Enum.IsDefined
        /// returns false for it.
        /// </summary>
        public Tätigkeitszustand Zustand { get; set; }
        public string BezeichnungNeutralKurz { get; set; }
        public string BezeichnungMännlich { get; set; }
        public string BezeichnungWeiblich { get; set; }

        /// <summary>
        /// Each member's text can be read by reflection through its DescriptionAttribute.
        /// </summary>
        public enum Tätigkeitszustand
        {
            [Description("gültiger Endpunkt für die Vermittlungs- und Informationssysteme der BA")]
            E = 69,
            [Description("gültige Meta-Einheit für die Informationssysteme der BA")]
            M = 77,
            [Description("ruhende (veraltete) Position, die in den Vermittlungs- und Informationssystemen der BA nicht mehr zur Auswahl zur Verfügung steht")]
            R = 82,
            [Description("Berufsbezeichnung aus der KldB 2010, die nicht in den Vermittlungs- und Informationssystemen der BA, aber für den TS 2010 zur Verfügung steht")]
            T = 84
        }
    }
}
