/*
 * A sub-entry with an ID, a description, an optional numeric value and its unit.
 */
namespace Priletra.life
{
  public interface ISubEntry
  {
    int ID { get; set; }

    string Beschreibung { get; set; }

    double? Wert { get; set; }

    string Einheit { get; set; }
  }
}
