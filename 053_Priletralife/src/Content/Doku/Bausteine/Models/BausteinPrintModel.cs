/*
 * Holds the print data for a BausteineTn entry: schedule period text, the active report book (only
 * its Bezeichnung), and optional target, actual and percentage times.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Bausteine.Models {
  internal class BausteinPrintModel {
    public BausteineTn Baustein { get; set; }
    public string AblaufplanZeitraum { get; set; }
    public BerichtsheftPrintModel AktivesBerichtsheft { get; set; }
    public double? ZeitSoll { get; set; }
    public double? ZeitIst { get; set; }
    public double? ZeitProzent { get; set; }
  }

  internal class BerichtsheftPrintModel {
    public string Bezeichnung { get; set; }
  }
}
