/*
 * Names course types with fixed values 1 to 5, each paired with a German display text through a
 * Description attribute.
 */
using System.Xml.Serialization;
using System.ComponentModel;


namespace Priletra.openQcat.Enumerations
{
    /// <summary>
    /// No member has the value 0, so a default Kurstypen matches none of the named types.
    /// </summary>
    public enum Kurstypen
    {
        [Description("Bildungsangebot")]
        Bildungsangebot = 1,
        [Description("Studienangebot ")]
        Studienangebot = 2,
        [Description("Maßnahmeangebot AVGS")]
        Aktivierungsangebot = 3,
        [Description("Sprachförderangebot")]
        Sprachförderung = 4,
        [Description("Weiterbildungsangebot")]
        Weiterbildungsangebot = 5
    }
}
