/*
 * Holds the filter choices for a BAMF transaction list, each with a Display name and an EnumIcon
 * key, and the modes that set the list's scope.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
  public enum BamfMenuFilters
  {
    [Display(Name = "Alle Transaktionen")]
    [EnumIcon("select-all")]
    Alle = 0,
    [Display(Name = "Erfolgreiche Transaktionen")]
    [EnumIcon("select-invert-ok")]
    Erfolgreich = 1,
    [Display(Name = "Fehlgeschlagene Transaktionen")]
    [EnumIcon("select-invert-error")]
    Fehlgeschlagen = 2,
    [Display(Name = "Archivierte Transaktionen")]
    [EnumIcon("archive-box")]
    Archive = 3
  }

  /// <summary>
  /// Numbered by position: ActTn 0, Tn 1, Auftrag 2, Mandant 3.
  /// </summary>
  public enum BamfTransaktionenModus
  {
    ActTn,
    Tn,
    Auftrag,
    Mandant
  }
}
