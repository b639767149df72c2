using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Art einer Leistung (Gruppe/einfacher Eintrag)
    /// </summary>
    public enum Leistungsart
    {
        /// <summary>
        /// None is excluded from selection lists, so it appears only as an initial or unknown
        /// value.
        /// </summary>
        [EnumExclude]
        [Display2("nicht festgelegt", "Der Typ des Eintrags ist unbekannt.")]
        [EnumIcon("help-small")]
        None = 0,

        [Display2("allgemeine Leistung", "Eine Leistung, die keine Reha-Leistung und keine Leistungsgruppe ist.")]
        [EnumIcon("task-filled-small")]
        Leistung = 1,

        [Display2("Reha-Leistung (nach LBR)", "Eine Leistung, wie sie von der Deutschen Rentenversicherung vorgegeben ist.")]
        [EnumIcon("task-filled-small")]
        RehaLeistung = 2,

        /// <summary>
        /// Group kinds start at 101, which keeps them numerically apart from the single service
        /// kinds 1 and 2.
        /// </summary>
        [Display2("Leistungsgruppe", "Ein Eintrag, der der Gruppierung von Leistungen dient (Kontingent).")]
        [EnumIcon("tasks-filled-small")]
        Gruppe = 101,

        [Display2("EMAW-Kontingent", "Ein Eintrag, der ein EMAW-Kontingent darstellt.")]
        [EnumIcon("tasks-filled-small")]
        EmawKontingent = 102
    }
}
