/*
 * Order record returned by Mailing.GetOrderListAsync and by Receiver's order calls. stamp is read
 * through the timestamp converter, and price is a decimal.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class Order
{
    public int id { get; set; }
    public string? groups_id { get; set; }
    public string? order_id { get; set; }
    public string? product { get; set; }
    public string? product_id { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }
    public decimal price { get; set; }
    public int quantity { get; set; }
    public string? mailing_id { get; set; }
    public int? source_id { get; set; }
    public string? currency { get; set; }
}
