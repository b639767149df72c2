using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.Setup.Helper.Update.Enums;

/// <summary>
/// The values are not continuous: 0 to 3 are normal modes, and Force (90) and Test (99) are special
/// cases. Numeric values should not change once they are stored.
/// </summary>
public enum AutoUpdateMode
{
  /// <summary>
  /// Updatemodus = 0
  /// Nicht auf Aktualisierungen prüfen
  /// </summary>
  [Display(Name = "kein Updatemodus", Description = "Nicht auf Aktualisierungen prüfen")]
  [Description("Nicht auf Aktualisierungen prüfen")]
  None = 0,
  /// <summary>
  /// Updatemodus = 1
  /// Langsamer Aktualisierungsmodus (nur Funktionsupdates)
  /// </summary>
  [Display(Name = "Langsamer Aktualisierungsmodus", Description = "Langsamer Aktualisierungsmodus (nur Funktionsupdates)")]
  [Description("Langsamer Aktualisierungsmodus (nur Funktionsupdates)")]
  Slow = 1,
  /// <summary>
  /// Updatemodus = 2
  /// Schneller Aktualisierungsmodus (alle Updates)
  /// </summary>
  [Display(Name = "Schneller Aktualisierungsmodus", Description = "Schneller Aktualisierungsmodus (alle Updates)")]
  [Description("Schneller Aktualisierungsmodus (alle Updates)")]
  Fast = 2,
  /// <summary>
  /// Updatemodus = 3
  /// Vorschauversionen
  /// </summary>
  [Display(Name = "Vorschauversionen", Description = "Vorschauversionen")]
  [Description("Vorschauversionen")]
  Pilot = 3,

  /// <summary>
  /// Updatemodus =90
  /// Update vom Administrator erzwungen
  /// </summary>
  [Display(Name = "Erzwungen", Description = "Updates, die durch den Administrator erzwungen werden.")]
  [Description("Update vom Administrator erzwungen")]
  Force = 90,

  /// <summary>
  /// Updatemodus = 99
  /// Entwicklermodus - nicht für den produktiven Einsatz!
  /// </summary>
  [Display(Name = "Entwicklermodus", Description = "Entwicklermodus - nicht für den produktiven Einsatz!")]
  [Description("Entwicklermodus - nicht für den produktiven Einsatz!")]
  Test = 99,

  // the names Priletra.life's update check uses: "kein Update" is None, "erzwungen" is Force
  NoUpdate = None,
  Forced = Force,

  /// <summary>
  /// Updatemodus = 5: updates are not installed silently; a manual check still reports them.
  /// </summary>
  [Description("Keine stillen Aktualisierungen")]
  Suppressed = 5,
}
