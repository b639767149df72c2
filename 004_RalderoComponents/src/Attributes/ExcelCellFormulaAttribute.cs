using System;

namespace Raldero.Components.Attributes
{
  /// <summary>
  /// Markiert das Property als Excel Zellenzielsetzung.
  /// Das Property erhält beim Finalisieren des Dokumentes den Wert der vorher als Formel gesetzt wurde.
  /// Formel von ExcelCellAttributen können auch verwendet werden. Der Rest wird als Formelteil 1:1 übergeben.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class ExcelCellFormulaAttribute : Attribute
  {
    /// <summary>
    /// Konstruktor für dieses Attribut
    /// </summary>
    /// <param name="Formula">
    /// Excelformel Sobald  {1} in der Formel steht wird der Zugewiesene Attributwert von SourceCellPropertyNames[0] dort eingesetzt.
    /// Bei {2} kommt dann der von SourceCellPropertyNames[1] und so weiter.
    /// Ist die Formel im Attribut schon gesetzt kann auch null übergeben werden.
    /// </param>
    public ExcelCellFormulaAttribute(string Formula, params string[] SourceCellPropertyNames) : this(Formula, false, SourceCellPropertyNames)
    {
    }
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
    /// <param name="Formula">
    /// Excelformel Sobald  {1} in der Formel steht wird der Zugewiesene Attributwert von SourceCellPropertyNames[0] dort eingesetzt.
    /// Bei {2} kommt dann der von SourceCellPropertyNames[1] und so weiter.
    /// Ist die Formel im Attribut schon gesetzt kann auch null übergeben werden.
    /// </param>
    /// <param name="OverWriteWithValue">Überschreibt Formel ind Excelvalue jeden zyklus</param>
    /// <param name="SourceCellPropertyNames">Namen der anderen guellen Attribut PropertyNamen</param>
    public ExcelCellFormulaAttribute(string Formula, bool OverWriteWithValue = false, params string[] SourceCellPropertyNames)
    {
      // Stored as given: a null formula is allowed, and nothing checks that the placeholders match
      // the number of names.
      this.Formula = Formula;
      // Placeholders count from 1: {1} refers to SourceCellPropertyNames[0], {2} to
      // SourceCellPropertyNames[1]. With no names passed, params yields an empty array, not null.
      this.SourceCellPropertyNames = SourceCellPropertyNames;
      this.OverWriteWithValue = OverWriteWithValue;
    }

    /// <summary>
    /// Excelformel Sobald  {1} in der Formel steht wird der Zugewiesene Attributwert von SourceCellPropertyNames[0] dort eingesetzt.
    /// Bei {2} kommt dann der von SourceCellPropertyNames[1] und so weiter.
    /// Ist die Formel im Attribut schon gesetzt kann auch null übergeben werden.
    /// </summary>
    public string Formula { get; private set; }

    /// <summary>
    /// Stored only; the constructor without the flag always passes false, so true needs the second
    /// constructor.
    /// </summary>
    public bool OverWriteWithValue { get; private set; }

    /// <summary>
    /// Namen für andere Properties die verwendet werden sollen
    /// </summary>
    public string[] SourceCellPropertyNames { get; private set; }
  }
}
