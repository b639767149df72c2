/*
 * Wraps one participant row of an attendance list, together with its order, so a report export can
 * read it as flat values and arrays. The constructor splits the row's cells once into date
 * columns, attendance cells and summary cells. The per-day properties project the date columns and
 * attendance cells separately. Summary cells become additional properties, each holding a token
 * with month and overall figures. Target hours per day come from the order's interruptions and
 * weekday teaching times.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Tokens.TokenModel;

namespace Priletra.life.Content.Library.Templates;
/// <summary>
/// Anwesenheitsliste: Zeile für den ReportExport
/// </summary>
public class AwListeExportRowModel : IExportRowModel, ISupportsAdditionalProperties
{
  #region Construction
  public readonly Auftraege Auftrag;
  public readonly TeilnehmerRow TnRow;

  /// <summary>
  /// Keys of TnRow.Cells that are date columns, in dictionary order. Feeds Tag and StundenSoll.
  /// </summary>
  public readonly DatumsColumn[] DayColumns;
  /// <summary>
  /// Values of TnRow.Cells that are AwCell, filtered independently of DayColumns. Feeds every key,
  /// colour, minute and remark array.
  /// </summary>
  public readonly AwCell[] AwCells;
  private readonly SummaryCell[] SumCells;

  public AwListeExportRowModel(TeilnehmerRow TnRow, Auftraege Auftrag)
  {
    this.Auftrag = Auftrag;
    this.TnRow = TnRow;

    // These arrays are fixed here, so cells added to or removed from TnRow.Cells later do not
    // appear.
    DayColumns = TnRow.Cells.Keys.ToArray().OfType<DatumsColumn>().ToArray();
    AwCells = TnRow.Cells.Where(x => x.Value is AwCell).Select(c => (AwCell)c.Value).ToArray();

    SumCells = TnRow.Cells.Where(x => x.Value is SummaryCell).Select(c => (SummaryCell)c.Value).ToArray();
  }
  #endregion

  #region Template
  public string Bezeichnung => TnRow.Name;
  #endregion

  #region General
  public string Name => Bezeichnung;
  public DateTime? Geburtsdatum => TnRow.Geburtsdatum;
  #endregion

  #region Sonderfelder für den Bericht...
  /// <summary>
  /// Berichtsdaten für den Teilnehmer
  /// </summary>
  public DateTime? FörderzeitraumBeginn => TnRow.FörderZeitraum?.Von;
  public DateTime? FörderzeitraumEnde => TnRow.FörderZeitraum?.Bis;
  public ZeitraumType Förderzeitraum => TnRow.FörderZeitraum;

  public string Teilnahmestatus => TnRow.Status;
  public ZeitraumType Teilnahmezeitraum => TnRow.Zeitraum;
  public DateTime? Einstieg => TnRow.Zeitraum?.Von;
  public DateTime? Ausstieg => TnRow.Zeitraum?.Bis;


  #endregion

  #region Tagesinformationen
  public DateTime[] Tag => DayColumns.Select(c => c.ColumnDate).ToArray();
  public int[] StundenSoll => DayColumns.Select(c => StundenSollAm(c)).ToArray();
  public string[] SchlüsselPrimär => AwCells.Select(i => i.Anwesenheitsschluessel?.Symbol).ToArray();
  public string[] SchlüsselSekundär => AwCells.Select(i => i.Anwesenheitsschluessel2?.Symbol).ToArray();
  public string[] SchlüsselPrimärVordergrundfarbe => AwCells.Select(i => i.Anwesenheitsschluessel?.FarbeVordergrund).ToArray();
  public string[] SchlüsselPrimärHintergrundfarbe => AwCells.Select(i => i.Anwesenheitsschluessel?.FarbeHintergrund).ToArray();
  public string[] SchlüsselSekundärVordergrundfarbe => AwCells.Select(i => i.Anwesenheitsschluessel2?.FarbeVordergrund).ToArray();
  public string[] SchlüsselSekundärHintergrundfarbe => AwCells.Select(i => i.Anwesenheitsschluessel2?.FarbeHintergrund).ToArray();
  public string[] PlanSchlüsselPrimär => AwCells.Select(i => i.Planungsschluessel?.Symbol).ToArray();
  public string[] PlanSchlüsselSekundär => AwCells.Select(i => i.Planungsschluessel2?.Symbol).ToArray();
  public string[] PlanSchlüsselPrimärVordergrundfarbe => AwCells.Select(i => i.Planungsschluessel?.FarbeVordergrund).ToArray();
  public string[] PlanSchlüsselPrimärHintergrundfarbe => AwCells.Select(i => i.Planungsschluessel?.FarbeHintergrund).ToArray();
  public string[] PlanSchlüsselSekundärVordergrundfarbe => AwCells.Select(i => i.Planungsschluessel2?.FarbeVordergrund).ToArray();
  public string[] PlanSchlüsselSekundärHintergrundfarbe => AwCells.Select(i => i.Planungsschluessel2?.FarbeHintergrund).ToArray();
  public string[] AwStundenMinuten => AwCells.Select(i => i.AnwesendStunden).ToArray();
  public string[] FehlStundenMinuten => AwCells.Select(i => i.FehlStunden).ToArray();
  public string[] AwMinuten => AwCells.Select(i => i.AwMinuten.ToString()).ToArray();
  /// <summary>
  /// Minutes become fractional hours, for example 90 gives 1.5. ToString uses the current culture,
  /// so the decimal separator may be a comma.
  /// </summary>
  public string[] AwStunden => AwCells.Select(i => (i.AwMinuten / 60d).ToString()).ToArray();
  public string[] FehlMinuten => AwCells.Select(i => i.FehlMinuten.ToString()).ToArray();
  public string[] FehlStunden => AwCells.Select(i => (i.FehlMinuten / 60d).ToString()).ToArray();
  public string[] PlanAwMinuten => AwCells.Select(i => i.PlanAwMinuten.ToString()).ToArray();
  public string[] PlanAwStunden => AwCells.Select(i => (i.PlanAwMinuten / 60d).ToString()).ToArray();
  public string[] PlanAwStundenMinuten => AwCells.Select(i => i.PlanStunden).ToArray();
  public string[] Bemerkungen => AwCells.Select(i => i.Bemerkungen).ToArray();
  public string[] InhaltAnhörung => AwCells.Select(i => i.Anhörung).ToArray();
  #endregion

  #region Additional Values

  /// <summary>
  /// Built anew on every read, with fresh tokens each time.
  /// </summary>
  public Dictionary<string, object> AdditionalProperties => GetAdditionalProperties();

  public Dictionary<string, object> GetAdditionalProperties()
  {
    // Each key is "Summe(" plus the column's code and ")", so code K gives Summe(K). Two summary
    // columns with the same code make ToDictionary throw. A column that is not a SummaryColumn
    // makes the cast throw.
    var dict1 = SumCells.ToDictionary<SummaryCell, string, object>(i => "Summe(" + ((SummaryColumn)i.Column).Summe + ")"
              , i => new AwSumEntrySpecialToken(CreateAwSummeToken(i)));

    return dict1;

  }

  private Raldero.Tokens.AwSummen CreateAwSummeToken(SummaryCell summary)
  {
    var sc = (SummaryColumn)summary.Column;

    // A first argument of true selects plan values; a second argument of true limits the figure to
    // the month, false gives the overall figure. Minute sums are divided by 60 to give hours, for
    // example 150 minutes gives 2.5.
    var v = new Raldero.Tokens.AwSummen()
    {
      kuerzel = sc.Summe,
      bezeichnung = sc.ToolTip,
      daysMonth = summary.CalcDays(false, true, null),
      planDaysMonth = summary.CalcDays(true, true, null),
      anwesendStundenMonth = summary.CalcAwMinutes(false, true, null) / 60d,
      fehlStundenMonth = summary.CalcFzMinutes(false, true, null) / 60d,
      planStundenMonth = summary.CalcAwMinutes(true, true, null) / 60d,
      PlanDaysAllToEndMonth = summary.GesamtPlanDaysToEnd,
      daysAll = summary.CalcDays(false, false, null),
      PlanDaysAll = summary.CalcDays(true, false, null),
      anwesendStundenAll = summary.CalcAwMinutes(false, false, null) / 60d,
      fehlStundenAll = summary.CalcFzMinutes(false, false, null) / 60d,
      planStundenAll = summary.CalcAwMinutes(true, false, null) / 60d,
      daysAllToEndMonth = summary.GesamtAwDaysToEnd
    };

    return v;
  }
  #endregion

  #region "Help Methods
  private int StundenSollAm(DatumsColumn c)
  {
    // Any interruption of the order whose period contains the date gives 0 target hours. Without
    // an order the test yields false and the weekday lookup runs.
    if (Auftrag?.Unterbrechungen.Any(x => x.Zeitraum.Contains(c.ColumnDate)) ?? false) return 0;

    // Worked example: Sunday has DayOfWeek 0, is set to 7 and ends as 6; Monday starts as 1 and
    // ends as 0.
    int DayNo = (int)c.ColumnDate.DayOfWeek;
    if ((int)c.ColumnDate.DayOfWeek == 0) DayNo = 7;
    DayNo -= 1; // korrigieren: Mo = 0 ... So = 6, im System So = 0
    // SingleOrDefault throws if two teaching times share the weekday. No match, or a null link on
    // the way, yields 0 hours.
    var ukz = Auftrag?.InGeDaten?.Unterrichtszeiten?.SingleOrDefault(u => u.Wochentag == DayNo);
    return ukz?.Stundenzahl ?? 0;
  }
  #endregion
}
