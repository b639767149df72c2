/*
 * Plain data holder for an address; its lowercase property names are the JSON field names used
 * when it is deserialized.
 */
namespace Priletra.cleverReach.Model;

public class Address
{
    public string name { get; set; }
    public string fullname { get; set; }
    public string firstname { get; set; }
    public string country { get; set; }
    public string city { get; set; }
    public string zip { get; set; }
    public string street { get; set; }
    public string company { get; set; }
    public string freetext { get; set; }
}
