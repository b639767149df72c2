/*
 * One tracked link of a mailing, as returned by Mailing.GetLinkListAsync, with its click counts.
 * stamp is read through the timestamp converter, and the other fields map directly by name.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class Link
{
    public int id { get; set; }
    public int mailings_id { get; set; }
    public string? version { get; set; }
    public string? name { get; set; }
    public string? link { get; set; }
    public string? display_name { get; set; }
    public string? description { get; set; }
    public int? outdated { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }
    public int? clicks { get; set; }
    public int? unique_clicks { get; set; }
    public string? domain { get; set; }
    public string? url { get; set; }
    public int nr { get; set; }

}
