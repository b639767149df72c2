/*
 * Page modes 0 to 3 use the two-argument Display2 constructor, which sets Name and Description; 4
 * to 10 are bare members with neither.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Modus der Leistungs-Seite
    /// </summary>
    public enum LeistungenPageMode
    {
        /// <summary>
        /// Person, at 0, is the default value of the enum.
        /// </summary>
        [Display2("Leistungen", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von Personen.")]
        Person = 0,

        [Display2("Leistungen (Auftrag)", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von Aufträgen.")]
        Auftrag = 1,

        [Display2("Leistungsübersicht", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von mehreren Personen.")]
        Allgemein = 2,

        [Display2("Leistungsübersicht (Auftrag)", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von mehreren Personen eines Auftrags.")]
        AuftragOverview = 3,
        /// <summary>
        /// From Filter on, the modes carry no Display2, so they have no name or description.
        /// </summary>
        Filter = 4,
        Manuell = 5,
        Massnahme = 6,
        SingleUnterrichtEntry = 7,
        Teilnehmer = 8,
        Tn = 9,
        Trainingsgruppe = 10
    }
}
