/*
 * Plain data class holding an integer ID, an optional InternArt and an optional Bezeichnung.
 */
namespace Priletra.life.data;

public class ZuständigkeitModel
{
    public int ID { get; set; }
    public int? InternArt { get; set; }
    public string? Bezeichnung { get; set; }
}
