/*
 * Pairs a key-matching mode with a target field. Name builds a label from the field's flags in a
 * fixed order of checks: empty when the field is ignored, then the connect target, then forms with
 * or without a number.
 */
namespace Priletra.life.Import;

using System.Text.Json;

using DevExpress.Spreadsheet;

public class ImportColumn
{
  public KeyMappingType Zuordnung;
  public string Name
  {
    get
    {
      if (Feld.IsIgnored)
      {
        return "";
      }
      if (Feld.CanConnect)
      {
        return Feld.ZielString;
      }
      if (!Feld.NeedsZiel)
      {
        return Feld.ZielArtString + Feld.ZielNr;
      }
      else if (Feld.ZielNrVisible)
      {
        return Feld.ZielArtString + Feld.ZielNr + "." + Feld.Ziel;
      }
      return Feld.ZielArtString + "." + Feld.ZielString;
    }
  }
  public FeldObject Feld;
}
