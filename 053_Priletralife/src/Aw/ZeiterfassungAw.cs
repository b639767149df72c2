/*
 * Holds one dated time entry as public fields, not properties; both minute counts may be null.
 */
namespace Priletra.life.Aw;

public class ZeiterfassungAw
{
    public DateTime Datum;
    public int TeilnahmeverlaufID;
    public string? PrimäreAnwesenheit;
    public string? SekundäreAnwesenheit;
    public int? AnwesenheitsMinuten;
    public int? FehlMinuten;
    public string? Bemerkungen;
}
