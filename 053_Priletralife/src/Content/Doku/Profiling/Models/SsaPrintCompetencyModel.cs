/*
 * Builds print data for one competency area. It keeps only the indicators the form's template uses
 * and pairs each with the value recorded in the form, if there is one.
 */
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintCompetencyModel
  {
    public SsaPrintCompetencyModel(ProfileCompetencyViewModel SourceCompetency, AnalysisFormViewModel form)
    {
      Name = SourceCompetency.Bezeichnung;

      int[] formUsedIndis = form.Vorlage.Indikatoren.Select(x => x.IndikatorId).ToArray();
      // Example: template ids {1,3}, competency indicators 1, 2 and 3, and a value only for 3.
      // This gives two indicator models: indicator 1 with a null value and indicator 3 with its
      // value.
      Indikatoren = SourceCompetency.Indikatoren.Where(x => formUsedIndis.Contains(x.Id)).Select(x => new SsaPrintIndicatorModel(x, form.Werte.ContainsKey(x.Id) ? form.Werte[x.Id] : null)).ToArray();
      Basiskompetenz = SourceCompetency.Basiskompetenz.Bezeichnung;
      InterneBasiskompetenzNr = SourceCompetency.Basiskompetenz.Id;
    }

    public int InterneBasiskompetenzNr { get; set; }
    public string Basiskompetenz { get; set; }
    public IEnumerable<SsaPrintIndicatorModel> Indikatoren { get; set; }
    public string Name { get; set; }
  }
}
