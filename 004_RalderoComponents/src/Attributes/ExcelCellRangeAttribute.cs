using System;

namespace Raldero.Components.Attributes
{
  /// <summary>
  /// Markiert das Property als Excel Zellbereichzielsetzung.
  /// Das Property erhält beim Finalisieren des Dokumentes den Wert der vorher als Formel oder Wert gesetzt wurde.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class ExcelCellRangeAttribute : Attribute
  {
    /// <summary>
    /// Version, ab der  die Elfcell im Excelreport vordanden ist
    /// </summary>
    public int VersionFrom { get; set; } = 1;
    /// <summary>
    /// Version, bis zu der d Die Elfcell im Excelreport vordanden ist
    /// </summary>
    public int VersionTo { get; set; } = int.MaxValue;

    /// <summary>
    /// Konstruktor für dieses Attribut
    /// </summary>
    /// <param name="Range">Zellbereich. Beispiel: A1:B4</param>
    /// <param name="Description">Beschreibung</param>
    public ExcelCellRangeAttribute(string Range, string Description)
    {
      // Without a colon ranges[1] throws IndexOutOfRangeException; parts after a second colon are
      // ignored.
      var ranges = Range.Split(':');
      // Example: "A1:B4" gives StartCell column 1 row 1 and EndCell column 2 row 4; both cells
      // share the range's description.
      this.StartCell = new(ranges[0], Description);
      this.EndCell = new(ranges[1], Description);
      this.Description = Description;
    }

    /// <summary>
    /// Konstruktor für dieses Attribut
    /// </summary>
    /// <param name="Range">Zellbereich. Beispiel: A1:B4</param>
    /// <param name="Description">Beschreibung</param>
    /// <param name="SheetName">Name des Tabellenblattes, wenn null ist dann das Aktive Blatt gemeint</param>
    public ExcelCellRangeAttribute(string Range, string Description, string SheetName) : this(Range, Description)
    {
      // Copied onto both cells so each reports the same sheet; the two-argument constructor leaves
      // all three null.
      this.SheetName = SheetName;
      this.StartCell.SheetName = SheetName;
      this.EndCell.SheetName = SheetName;
    }


    /// <summary>
    /// Name des Tabellenblattes.
    /// </summary>
    public string SheetName { get; private set; }

    /// <summary>
    /// Beschreibung
    /// </summary>
    public string Description { get; private set; }

    public ExcelCellAttribute StartCell { get; private set; }
    public ExcelCellAttribute EndCell { get; private set; }
}
}
