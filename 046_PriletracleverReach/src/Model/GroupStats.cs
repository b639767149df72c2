/*
 * Receiver counts and quality figures returned by both the group and filter stats endpoints. time
 * is read through the timestamp converter.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class GroupStats
{
    public int total_count { get; set; }
    public int inactive_count { get; set; }
    public int active_count { get; set; }
    public int bounce_count { get; set; }

    public decimal avg_points { get; set; }
    public int quality { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? time { get; set; }
}
