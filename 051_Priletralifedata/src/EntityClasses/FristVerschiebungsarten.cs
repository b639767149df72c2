/*
 * Options for moving a deadline that falls on a weekend or public holiday: keep it, or shift it to
 * the next or previous working day.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.data.EntityClasses;

public enum FristVerschiebungsarten
{
    /// <summary>
    /// Each member has an explicit number, so renumbering changes what stored values mean.
    /// </summary>
    [Display2("keine", "Die Frist kann auch auf Wochenenden und Feiertage fallen.")]
    keine = 0,
    [Display2("nächster Werktag", "Die Frist wird auf den nächsten Werktag verschoben, wenn sie auf ein Wochenenden oder Feiertage fällt.")]
    NächsterWerktag = 1,
    [Display2("vorheriger Werktag", "Die Frist wird auf den vorherigen Werktag verschoben, wenn sie auf ein Wochenenden oder Feiertage fällt.")]
    VorherigerWerktag = 2
}
