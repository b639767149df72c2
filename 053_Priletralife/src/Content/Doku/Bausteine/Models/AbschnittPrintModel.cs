/*
 * Holds the print data for one BausteineTnAbschnitte entry: text for duration and period, actual
 * and target time with a unit, an optional percentage, and its report book entries.
 */
using Priletra.life.data.EntityClasses;
using Priletra.note.common;

namespace Priletra.life.Content.Doku.Bausteine.Models {
  internal class AbschnittPrintModel {
    public BausteineTnAbschnitte Bausteinabschnitt { get; set; }
    public string Dauer { get; set; }
    public string Zeitraum { get; set; }
    public double? ZeitIst { get; set; }
    public double? ZeitSoll { get; set; }
    public string ZeitEinheit { get; set; }
    public decimal? ZeitProzent { get; set; }
    public BerichtshefteintragViewModel[] Berichtshefteinträge { get; set; }
  }
}
