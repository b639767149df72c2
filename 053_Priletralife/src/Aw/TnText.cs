/*
 * Holds one dated text entry with Name, Bemerkung and Anhörung.
 */
namespace Priletra.life.Aw;

public class TnText
{
    public string? Name { get; set; }
    public DateTime Datum { get; set; }
    public string? Bemerkung { get; set; }
    public string? Anhörung { get; set; }
}
