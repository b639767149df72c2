/*
 * Plain data holder for a user record; created and last_login are read through
 * TimeStampToDateConverter, and the other properties bind to JSON keys of the same name.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class User
{
    public int id { get; set; }
    public string? email { get; set; }
    public string? isadmin { get; set; }
    public string? lang { get; set; }
    public string? login { get; set; }
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? created { get; set; }
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? last_login { get; set; }
}
