/*
 * Flat data holder for printing one medication: drug, form, prescription and discontinuation dates
 * with their doctors, four dose strings, notes, as-needed text, a discontinued flag and a PZN.
 */
namespace Priletra.life.Content.Personen.Medikation.Models;

public class MedikamentPrintModel
{
    public long ID { get; set; }
    public string? Medikament { get; set; }
    public bool Depotpraeparat { get; set; }
    public string? Darreichungsform { get; set; }
    public DateTime? VerordnetAm { get; set; }
    /// <summary>
    /// Both doctor properties are nullable and hold a full print model, not an address ID as on the
    /// entity.
    /// </summary>
    public ArztPrintModel? VerordnungArzt { get; set; }
    public string? DosisF { get; set; }
    public string? DosisM { get; set; }
    public string? DosisA { get; set; }
    public string? DosisN { get; set; }
    public string? Bemerkungen { get; set; }
    public string? Bedarfsmedikation { get; set; }
    public DateTime? AbsetzungAm { get; set; }
    public ArztPrintModel? AbsetzungArzt { get; set; }
    /// <summary>
    /// IstAbgesetzt is stored on its own beside AbsetzungAm; nothing here derives it from the date.
    /// </summary>
    public bool IstAbgesetzt { get; set; }
    public string? PZN { get; set; }
}
