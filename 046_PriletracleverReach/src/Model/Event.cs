/*
 * Data holder for an event record. Its lowercase names match the JSON fields, and stamp is
 * converted by TimeStampToDateConverter when read.
 */
using System.Text.Json.Serialization;

namespace Priletra.cleverReach.Model;

public class Event
{
    public int pool_id { get; set; }
    public string type { get; set; }
    public int type_id { get; set; }
    public string value { get; set; }
    public string status { get; set; }
    [JsonConverter(typeof(Converter.TimeStampToDateConverter))]
    public DateTime stamp { get; set; }
    public int groups_id { get; set; }
    public int mailing_id { get; set; }
    public int client_id { get; set; }
    public string shard { get; set; }
}
