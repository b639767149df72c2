/*
 * An immutable record of a title, a TechDatenType value and a status id, compared by value.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Models
{
    using Priletra.life.data.ValueTypeClasses;

    public sealed record ArbeitsschrittTooltipEntry(string Titel, TechDatenType TechDaten, int StatusID);
}
