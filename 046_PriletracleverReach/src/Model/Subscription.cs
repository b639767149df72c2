/*
 * Plain data holder for a subscription record; each property binds to the JSON key of the same
 * name.
 */
namespace Priletra.cleverReach.Model;

public class Subscription
{
    public int id { get; set; }
    public string? name { get; set; }
    public bool flaterate { get; set; }
    public int emails { get; set; }
    public int reciver_cap { get; set; }
    public string? runtime { get; set; }
    public decimal price { get; set; }
    public string? currency { get; set; }
}
