/*
 * A plain mutable holder for a customer's id, name, customer number and database reference, with
 * no behaviour.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Models
{
    public class CachedCustomer
    {
        public int Id { get; set; }
        public string? DatenbankNr { get; set; }
        public string? Name { get; set; }
        public string? Kundennr { get; set; }
        public int? DatenbankId { get; set; }
    }
}
