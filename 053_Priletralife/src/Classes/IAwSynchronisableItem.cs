/*
 * Contract for items carrying a long Id, a TeilnahmeverlaufId, an optional AuftragId and a
 * read-only AwHerkunft.
 */
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Classes
{
    public interface IAwSynchronisableItem
    {
        long Id { get; set; }
        int TeilnahmeverlaufId { get; set; }
        int? AuftragId { get; set; }
        AwHerkunft AwHerkunft { get; }
    }
}
