/*
 * Identifies print sub-operations with 0 reserved for Unknown; only the three documentation
 * members carry Display2 texts.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Managers.Data;

public enum PrintSubIds
{
    Unknown = 0,
    PersonDelete = 1,
    PersonRestore = 2,
    /// <summary>
    /// This is the only member that also sets a ShortName.
    /// </summary>
    [Display2("Löschvorgang", ShortName = "Löschvorgang")]
    DocumentationDelete = 3,
    [Display2("Wiederherstellungsvorgang")]
    DocumentationRestore = 4,
    [Display2("Stapelbearbeitungsvorgang")]
    DocumentationBatchEdit = 5,
    ParticipationPartDelete = 6,
    ParticipationPartRestore = 7,
    ParticipationPartBatchEdit = 8,
    PersonEMAWFree = 9
}
