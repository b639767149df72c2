using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Vereinsarten
    /// </summary>
    public enum Vereinsarten
    {
        /// <summary>
        /// Traditionsverein (Bürger-, Heimat- und Schützenverein)
        /// </summary>
        [Description("Traditionsverein (Bürger-, Heimat- und Schützenverein)")]
        Traditionsverein = 1,

        /// <summary>
       /// Sportverein 
       /// </summary>
        [Description("Sportverein")]
        Sportverein = 2,

        /// <summary>
        /// Hobbyverein (Kleingärtner- und Tierzüchterverein, Kegelklubs, Philatelistenvereine etc.)
        /// </summary>
        [Description("(Kleingärtner- und Tierzüchterverein, Kegelklubs, Philatelistenvereine etc.)")]
        Hobbyverein = 3,

        /// <summary>
        /// Musische Vereine
        /// </summary>
        [Description("Musische Vereine (Musik, Gesang, Tanz, Theaterspiel etc.)")]
        MusischerVerein = 4,

        /// <summary>
        /// Kulturverein
        /// </summary>
        [Description("Kulturverein (literarische Gesellschaft, Kunstverein und Geschichtswerkstatt)")]
        Kulturverein = 5,

        /// <summary>
        /// Weltanschauungsverein
        /// </summary>
        [Description("Weltanschauungsverein")]
        Weltanschauungsverein = 6,

        /// <summary>
        /// Umwelt- und Naturschutzvereine
        /// </summary>
        [Description("Umwelt- und Naturschutzvereine")]
        UmweltNaturschutzvereine = 7,

        /// <summary>
        /// Selbsthilfeverein (Alkoholismus, Arbeitslosigkeit und spezifische Krankheiten)
        /// </summary>
        [Description("Selbsthilfeverein (Alkoholismus, Arbeitslosigkeit und spezifische Krankheiten)")]
        Selbsthilfeverein = 8,

        /// <summary>
        /// karitativer und humanitärer (Fremdhilfe-) Verein
        /// </summary>
        [Description("karitativer und humanitärer (Fremdhilfe-)Verein")]
        KaritativerVerein = 9,

        /// <summary>
        /// Förder- und Trägerverein (für Jugendstätte, Kindergarten, Bürgerhaus etc.)
        /// </summary>
        [Description("Förder- und Trägerverein (für Jugendstätte, Kindergarten, Bürgerhaus etc.)")]
        FörderTrägervereine = 10,

        /// <summary>
        /// Sonstiger Verein
        /// </summary>
        [Description("Sonstiger Verein")]
        Sonstiger = 99,
        Betrieb = 100
    }
}
