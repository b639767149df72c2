namespace Priletra.Setup.Helper.WorkstationInfo.Enums;

/// <summary>
/// Modus zur Ausführung einer Workstation-Abfrage:
/// - StdQuery: Verwendet vordefinierte Queries von StdQueries
/// - RegQuery: Nutzt eine Registry-Abfrage, die in der ausgewählten Solution (FieldsPath in Solution.<anwendung>.xml) / FieldsPath (in Solution.GenericSolution.xml)
///     definiert wird.
/// </summary>
public enum QueryModus
{
  /// <summary>
  /// StdQuery takes a StdQueries value, while RegQuery reads its definition from the solution
  /// configuration.
  /// </summary>
  StdQuery,
  RegQuery
}
