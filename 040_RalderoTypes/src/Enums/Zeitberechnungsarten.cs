using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum-Klasse um die Art der Zeitberechnungsart abzulegen.
    /// </summary>
    public enum Zeitberechnungsarten
    {
        /// <summary>
        /// Keine Zeitberechnung – Zeiten werden ohne zusätzliche Logik verbucht.
        /// </summary>
        [Description("Keine Berechnung")]
        Ohne = 0,

        /// <summary>
        /// Zeit wird als Sollstunden berechnet (z. B. geleistete Arbeit).
        /// </summary>
        [Description("Berechnung als Soll-Zeit (geleistet)")]
        Soll = 1,

        /// <summary>
        /// Zeit wird als Habenstunden berechnet (z. B. Abzug oder Minusstunden).
        /// </summary>
        [Description("Berechnung als Haben-Zeit (geleistet)")]
        Haben = 2,

        /// <summary>
        /// Automatische Pausenbuchung gemäß Pausenregelung.
        /// </summary>
        [Description("Pausenautomatik")]
        Pause = 3,

        /// <summary>
        /// Zeit wird im Sollstunden berechnet, zählt jedoch nicht zur Tagesarbeitszeit.
        /// </summary>
        [Description("Berechnung als Soll-Zeit (nicht geleistet)")]
        SollNichtGeleistet = 4,

        /// <summary>
        /// Zeit wird als Habenstunden berechnet, gilt aber nicht als geleistet.
        /// </summary>
        [Description("Berechnung als Haben-Zeit (nicht geleistet)")]
        HabenNichtGeleistet = 5,
        EinmaligMinus = 6,
        EinmaligPlus = 7,
        HabenChecken = 8,
        HabenHäkchen = 9,
        Minus = 10,
        Plus = 11,
        Reinerzeittausch = 12,
        SollChecken = 13,
        SollHäkchen = 14
    }
}
