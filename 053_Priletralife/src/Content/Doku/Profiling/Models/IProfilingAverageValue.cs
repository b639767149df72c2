#nullable enable

namespace Priletra.life.Content.Doku.Profiling.Models
{
  /// <summary>
  /// Ein Interface, für Eingruppierungsskalen.
  /// </summary>
  public interface IProfilingAverageValue
  {
    /// <summary>
    /// Bei Enum-Skalen: Der EnumerationValue aller zugeordneten Skalen.
    /// </summary>
    double? Durchschnitt { get; set; }
    /// <summary>
    /// Bei Enum-Skalen: Der EnumerationText aller zugeordneten Skalen.
    /// </summary>
    string? DurchschnittText { get; set; }
    /// <summary>
    /// Bei Enum-Skalen: Der EnumerationAkronym aller zugeordneten Skalen.
    /// </summary>
    string? DurchschnittAkronym { get; set; }
  }
}
