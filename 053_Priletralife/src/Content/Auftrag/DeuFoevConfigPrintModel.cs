/*
 * Carries a fixed snapshot of the course configuration for printing: course settings as ints, the
 * weekly total, and the arrays of lesson-time rows and teaching materials passed to the
 * constructor.
 */
using Raldero.bamf.inge;

namespace Priletra.life.Content.Auftrag;

public class DeuFövConfigPrintModel(int? Kursart, int? Kursausprägung, int Wochenstunden, AuftragUnterrichtszeitViewModel<DeuFövKursformen>[] Unterrichtszeiten, LehrmittelEntryViewModelBase[] Lehrmittel)
{
    public int? Kursart = Kursart;
    public int? Kursausprägung { get; set; } = Kursausprägung;
    public int Wochenstunden { get; set; } = Wochenstunden;
    public AuftragUnterrichtszeitViewModel<DeuFövKursformen>[] Unterrichtszeiten { get; set; } = Unterrichtszeiten;
    public LehrmittelEntryViewModelBase[] Lehrmittel { get; set; } = Lehrmittel;
}
