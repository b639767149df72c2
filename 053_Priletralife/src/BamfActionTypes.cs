/*
 * Numbers the BAMF action kinds in steps of ten, with None and the Kursplan, Kursabschnitt and
 * Abschnitt 20 members running from 0 to 70 and the LiD members starting at 110, each carrying a
 * German Display Description.
 */
using System.ComponentModel.DataAnnotations;
namespace Priletra.life
{
  public enum BamfActionTypes
  {
    [Display(Description = "Informationen")]
    None = 0,
    /// <summary>
    /// Several descriptions, like this one, end in für or von, so they read as the start of a
    /// longer phrase.
    /// </summary>
    [Display(Description = "Kursplan erfassen für")]
    KursplanNew = 10,
    [Display(Description = "Kursplan aktualisieren von")]
    KursplanUpdate = 20,
    [Display(Description = "Meldung von Kursabschnitt")]
    KursabschnittNew = 30,
    [Display(Description = "Aktualisierung von Kursabschnitt")]
    KursabschnittUpdate = 40,
    [Display(Description = "Weiterer Kursabschnitt")]
    KursabschnittFuture = 50,
    /// <summary>
    /// Its Description is the literal marker {NONE}, unlike every other member's readable text.
    /// </summary>
    [Display(Description = "{NONE}")]
    KursabschnittCompleted = 60,
    [Display(Description = "Aktualisierung von Abschnitt 20")]
    Abschnitt20Update = 70,
    [Display(Description = "LiD-Prüfung erfassen für")]
    LidNew = 110,
    [Display(Description = "LiD-Prüfung aktualisieren von")]
    LidUpdate = 120,
    [Display(Description = "Tn melden für")]
    LidTn = 130
  }
}
