/*
 * Pairs a kind string with a value string, capped at 20 and 210 characters by StringLength
 * attributes that take effect only when something validates them.
 */
using System.ComponentModel.DataAnnotations;
using Priletra;

namespace Priletra.DATEV
{
#pragma warning disable
  public class ArtInhalt
  {
    public ArtInhalt() { }
    /// <summary>
    /// Kommunikationsdatenart
    /// </summary>
    [StringLength(20)]
    public string Art { get; set; }
    /// <summary>
    /// Kommunikationsdatenwert
    /// </summary>
    [StringLength(210)]
    public string Inhalt { get; set; }
  }
}
