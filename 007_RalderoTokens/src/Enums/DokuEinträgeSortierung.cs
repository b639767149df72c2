/*
 * Lists the sort orders offered for documentation entries. Each member carries a Display2
 * attribute with a German label and description: default order, internal id, entry date or begin
 * of the entry's period, each ascending or descending.
 */
using Raldero.Types.Attributes;

namespace Raldero.Tokens.Enums
{
    public enum DokuEinträgeSortierung
    {
        [Display2("Standard", "Es wird standardmäßig sortiert.")]
        Standard,
        [Display2("Aufwärts","Es wird nach der internen Id aufwärts sortiert.")]
        Auf,
        [Display2("Abwärts", "Es wird nach der internen Id abwärts sortiert.")]
        Ab,
        [Display2("Datum (aufwärts)","Es wird nach Eintragsdatum aufwärts sortiert.")]
        DatumAuf,
        [Display2("Datum (abwärts)","Es wird nach Eintragsdatum abwärts sortiert.")]
        DatumAb,
        [Display2("Zeitraum (Beginn, aufwärts)", "Es wird nach dem Beginn des Zeitraum des Eintrag aufwärts sortiert.")]
        ZeitraumAuf,
        [Display2("Zeitraum (Beginn, abwärts)", "Es wird nach dem Beginn des Zeitraum des Eintrag abwärts sortiert.")]
        ZeitraumAb
    }
}
