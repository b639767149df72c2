/*
 * Names the level a Tn group belongs to: global, Auftrag, Mandant or Standort.
 */
namespace Priletra.life.Content.Gruppenzuordnung.Models
{
  public enum TnGruppenArt
  {
    Global,
    Auftrag,
    Mandant,
    Standort
  }
}
