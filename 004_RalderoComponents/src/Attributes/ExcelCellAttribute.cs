using System;
using System.Text.RegularExpressions;

namespace Raldero.Components.Attributes
{
  /// <summary>
  /// Markiert das Property als Excel Zellenzielsetzung.
  /// Das Property erhält beim Finalisieren des Dokumentes den Wert der vorher als Formel oder Wert gesetzt wurde.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class ExcelCellAttribute : Attribute
  {
    /// <summary>
    /// Not anchored: the first run of letters followed by digits anywhere in the name is used.
    /// </summary>
    private const string ColumnRowNameRegExpression = @"([a-zA-Z]+)(\d+)";

    private static Regex ColumnRowNameRegEx;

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
    /// <param name="ColumnRowName">Zellenname aus Zeilenbezeichnung und Spaltenbezeichnung. Beispiel: A4</param>
    /// <param name="Description">Beschreibung</param>
    public ExcelCellAttribute(string ColumnRowName, string Description)
    {
      // Name in Spalte und Zeile zerlegen:
      if (ColumnRowNameRegEx == null)
        ColumnRowNameRegEx = new Regex(ColumnRowNameRegExpression);

      var Match = ColumnRowNameRegEx.Match(ColumnRowName);

      // ColumnName keeps the case as written; only Column ignores case.
      this.ColumnName = Match.Groups[1].Value;

      // Without such a run group 2 is empty and int.Parse throws FormatException; a row number too
      // large for int throws OverflowException.
      this.Row = int.Parse(Match.Groups[2].Value);

      // Zellenname:
      this.CellName = ColumnRowName;

      // numerischen Spaltenindex bestimmen
      this.Column = ColumnNameToIndex(ColumnName);
      this.Description = Description;
    }

    /// <summary>
    /// Konstruktor für dieses Attribut
    /// </summary>
    /// <param name="ColumnRowName">Zellenname aus Zeilenbezeichnung und Spaltenbezeichnung. Beispiel: A4</param>
    /// <param name="Description">Beschreibung</param>
    /// <param name="SheetName">Name des Tabellenblattes, wenn null ist dann das Aktive Blatt gemeint</param>
    public ExcelCellAttribute(string ColumnRowName, string Description, string SheetName) : this(ColumnRowName, Description)
    {
      this.SheetName = SheetName;
    }

    /// <summary>
    /// Zeilennummer
    /// </summary>
    public int Row { get; private set; }

    /// <summary>
    /// Zeilenindex 0 inizialisiert
    /// </summary>
    public int RowIndex => Row - 1;

    /// <summary>
    /// Spaltennummer
    /// </summary>
    public int Column { get; private set; }

    /// <summary>
    /// Spaltenindex 0 inizialisiert
    /// </summary>
    public int ColumnIndex => Column - 1;

    /// <summary>
    /// Zellenname aus Zeilenname / Spaltenname
    /// </summary>
    public string CellName { get; private set; }

    /// <summary>
    /// Spaltenname
    /// </summary>
    public string ColumnName { get; private set; }

    /// <summary>
    /// Name des Tabellenblattes. Wird vom Attribut mit dem Bereich kopiert.
    /// </summary>
    public string SheetName { get; internal set; }

    /// <summary>
    /// Beschreibung
    /// </summary>
    public string Description { get; private set; }

    /// <summary>
    /// Letters count in base 26 with A as 1: "A" is 1, "Z" is 26, "AA" is 1*26+1 = 27, "AB" is 28.
    /// </summary>
    private int ColumnNameToIndex(string Name)
    {
      int ret = 0;
      // Upper-casing lets "b4" give the same column as "B4".
      string name = Name.ToUpper();

      foreach (char c in name)
      {
        // 65 is the code of 'A', so 'A' adds 1 and 'Z' adds 26.
        ret = ret * 26 + ((int)c - 65 + 1);
      }

      return ret;
    }

  }
}
