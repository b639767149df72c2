/*
 * Turns an indicator into print data: its texts, its point scale and the remark from the form
 * value. The point chosen in the value is flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintIndicatorModel
  {
    public SsaPrintIndicatorModel(ProfileIndicatorViewModel SourceIndicator, AnalysisFormValuesViewModel value)
    {
      Name = SourceIndicator.Bezeichnung;
      Bemerkungen = value?.Bemerkungen;
      Beschreibung = SourceIndicator.Beschreibung;
      // A point is flagged only when a value exists and its PunkteId equals the point's Id. A null
      // point list gives an empty sequence. The Select is not materialized, so the point models
      // are rebuilt on each enumeration.
      Punkte = SourceIndicator.Punkte?.Select(x => new SsaPrintPointIndicatorModel(x, value != null && x.Id == (value?.PunkteId))) ?? Array.Empty<SsaPrintPointIndicatorModel>();
    }

    public IEnumerable<SsaPrintPointIndicatorModel> Punkte { get; set; }
    public string Beschreibung { get; set; }
    public string Bemerkungen { get; set; }
    public string Name { get; set; }
  }
}
