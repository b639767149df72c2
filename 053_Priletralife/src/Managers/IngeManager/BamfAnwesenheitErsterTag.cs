namespace Raldero.bamf.inge;

/// <summary>
/// Attendance of a participant on the first day of a course section, as reported to the BAMF
/// (sent as its number in anwesenheitErsterTag).
/// </summary>
public enum BamfAnwesenheitErsterTag
{
    ANWESEND,
    ABWESEND_ENTSCHULDIGT,
    PRAESENZ_BENOTIGT_PARAGRAPH_14
}
