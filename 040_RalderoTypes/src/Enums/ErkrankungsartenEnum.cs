using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Admin-konfigurierbare Unterscheidung bei der Erkrankungsauswahl
    /// </summary>
    public enum ErkrankungsartenEnum
    {
        /// <summary>
        /// Primäre Behinderungen
        /// </summary>
        [Description("Primäre Behinderungen")]
        PrimäreBehinderung = 0,

        /// <summary>
        /// Sekundäre Behinderungen
        /// </summary>
        [Description("Sekundäre Behinderungen")]
        SekundäreBehinderung = 1,

        /// <summary>
        /// Chronische Erkrankungen
        /// </summary>
        [Description("Chronische Erkrankungen")]
        ChronischeErkrankung = 2,

        /// <summary>
        /// Weitere Diagnosen
        /// </summary>
        [Description("Weitere Diagnosen")]
        WeitereDiagnosen = 3,
        AmtlichAnerkannteSchwerbehindertenEigenschaft = 4,
        BehinderungAmtlichAnerkannt = 5,
        BehinderungPrimär = 6,
        BehinderungSekundär = 7,
        ChronischErkrankt = 8,
        PrimärBehindertenrelevant = 9,
        SekundärBehindertenrelevant = 10,
        WeitereDiagnose = 11
    }
}
