/*
 * Rollout channels for an update, valued 0 to 3; each Description attribute holds its display
 * text.
 */
using System.ComponentModel;

namespace Priletra.Setup.Helper.Update.Enums;

/// <summary>
/// Rollout des Updates
/// </summary>
public enum UpdateTarget
{
  [Description("Test-Update")]
  Testumgebung = 0,
  [Description("Manuelles Update")]
  Manuell = 1,
  [Description("Langsamer Updatezyklus")]
  Langsam = 2,
  [Description("Schneller Updatezyklus")]
  Schnell = 3
}
