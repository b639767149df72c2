/*
 * Contract for an entry with a Zeitraum, Tage2, a Grund and a Richtung. Tage2, Soll and Ist are
 * nullable doubles, so both fractional and missing values fit, and Soll, Ist and ZeitraumGroupText
 * have getters only.
 */
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.Teilnahme.Models;

public interface IVacationEntry
{
  Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }
  double? Tage2 { get; set; }
  string Grund { get; set; }
  Urlaubsanspruch Richtung { get; set; }
  double? Soll { get; }
  double? Ist { get; }
  public string ZeitraumGroupText { get; }
  TechDatenType TechDaten { get; set; }
}
