using System.ComponentModel;

namespace Priletra.Setup.Helper.Update.Enums;

/// <summary>
/// Priorität für ein angebotenes Update
/// </summary>
public enum UpdatePriorität
{
  /// <summary>
  /// Numbers run from 0 (none) to 2 (high), so a higher value means a higher priority.
  /// </summary>
  [Description("Keine Priorität")]
  Keine = 0,
  [Description("Normale Priorität")]
  Normal = 1,
  [Description("Hohe Priorität")]
  Hoch = 2,
  [Description("Unbekannte Priorität")]
  Unbekannt = -1
}
