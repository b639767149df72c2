/*
 * Init-only set of attendance figures for one TnId: first-day attendance, which may be null, three
 * absence counts by category and a count of days present or excused.
 */
using Raldero.bamf.inge;

namespace Priletra.life.Managers.IngeManager;

public class TnAbrAwModel
{
    public int                       TnId                           { get; init; }
    public BamfAnwesenheitErsterTag? AnwesenheitErsterTag           { get; init; }
    public int                       AnzahlUEUnentschuldigtFehlend  { get; init; }
    public int                       AnzahlUEEntschuldigtFehlend    { get; init; }
    public int                       AnzahlUEFehlendParagraph14     { get; init; }
    public int                       AnzahlTagePräsentOderEntschuldigt { get; init; }
}
