/*
 * Names page modes for resource assignment views by fixed integer codes 0 to 10.
 */
namespace Raldero.Types.Enums
{
    public enum ResourceAssignmentPageMode
    {
        ResourceType = 0,
        Resource = 1,
        Contract = 2,
        Person = 3,
        VacancyResources = 4,
        Abwesend = 5,
        Anwesend = 6,
        Disposability = 7,
        Fehlend = 8,
        Gesamtdarstellung = 9,
        PlannedUsage = 10,
        /// <summary>
        /// Vakanzkalender is an alias rather than a new value: it equals Disposability (7), so both
        /// names compare equal.
        /// </summary>
        Vakanzkalender = Disposability
    }
}
