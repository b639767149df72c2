/*
 * Describes one source column by its index, header text and two optional references.
 */
namespace Priletra.life.Import;

using System.Text.Json;

using DevExpress.Spreadsheet;

public class Column
{
  public int Index { get; set; }
  public string HeaderText { get; set; }
  public string? Reference { get; set; }
  public string? SimpleReference { get; set; }
}
