using DevExpress.Xpf.Map;

#nullable disable
namespace Raldero.Module.Maps.Models;

/// <summary>
/// One search hit: where it is and its address parts, as MapLocationViewModel fills it from a
/// Bing location result.
/// </summary>
public class MapItemModel
{
  public GeoPoint Location { get; set; }
  public string Name { get; set; }
  public string ConfidenceLevel { get; set; }
  public SearchBoundingBox BoundingBox { get; set; }
  public string MatchCode { get; set; }
  public LocationInformation LocationInformation { get; set; }
  public string Locality { get; set; }
  public string AddressLine { get; set; }
  public string AdminDistrict { get; set; }
  public string AdminDistrict2 { get; set; }
  public string CountryRegion { get; set; }
  public string PostalCode { get; set; }
  public string EntityType { get; set; }
}
