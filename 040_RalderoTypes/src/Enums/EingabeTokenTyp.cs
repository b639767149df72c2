using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Typen für Dokumentationseingabeelemente
    /// </summary>
    public enum EingabeTokenTyp
    {
        /// <summary>
        /// Freitext
        /// </summary>
        [Display2(ShortName = "T", Name = "Text")]
        Text,

        /// <summary>
        /// Datum
        /// </summary>
        [Display2(ShortName = "D", Name = "Datum")]
        Datum,

        /// <summary>
        /// Uhrzeit
        /// </summary>
        [Display2(ShortName = "U", Name = "Uhrzeit")]
        Uhrzeit,

        /// <summary>
        /// Auswahl (Single-Choice aus einer Enumeration) (letzte variable globale Einstellung bleibt erhalten)
        /// </summary>
        [Display2(ShortName = "A", Name = "Auswahl")]
        Auswahl,

        /// <summary>
        /// Auswahl (Single-Choice aus einer Enumeration) (letzte variable globale Einstellung bleibt nicht erhalten)
        /// </summary>
        [Display2(ShortName = "AF", Name = "Feste Auswahl")]
        AuswahlFest,

        /// <summary>
        /// Mehrfachauswahl (Multiple-Choice aus einer Enumeration)
        /// </summary>
        [Display2(ShortName = "MA", Name = "Mehrfachauswahl")]
        Mehrfachauswahl,

        /// <summary>
        /// Ja-Nein
        /// </summary>
        [Display2(ShortName = "JN", Name = "Ja-Nein")]
        JaNein,
        DatumZeit = 7,
        TextListe = 8,
        TrueFalse = 9,
        Währung = 10,
        Zahl = 11
    }
}
