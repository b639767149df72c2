/*
 * Builds the root print model of an analysis. It creates a form model for every form and another
 * for the first selected form. It also creates the profile model and one base competency model per
 * distinct base competency, with the analysis results.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintModel
  {
    public SsaPrintModel(AnalysisViewModel Analysis)
    {
      GenerateModel(Analysis);
    }
    private void GenerateModel(AnalysisViewModel SourceModel)
    {
      Name = SourceModel.Name;
      Formulare = SourceModel.Formulare.Select(x => new SsaPrintFormModel(SourceModel.Profilvorlage, x)).ToArray();
      // Null when no form is selected, and otherwise built from the first selected form.
      AktuellesFormular = SourceModel.SelectedForms.FirstOrDefault() != null ? new SsaPrintFormModel(SourceModel.Profilvorlage, SourceModel.SelectedForms.First()) : null;
      Profil = new SsaPrintProfileModel(SourceModel.Profilvorlage);
      // Example: competencies A and B under base 1 and C under base 2 give two models, holding
      // [A,B] and [C]. SingleOrDefault throws on duplicate results for one id.
      Basiskompetenzen = SourceModel.Profilvorlage.Kompetenzen.Select(x => x.Basiskompetenz).Distinct().Select(x=> new SsaPrintBasecompetencyModel(x, SourceModel.Profilvorlage.Kompetenzen.Where(k => k.Basiskompetenz.Id == x.Id).ToArray(), SourceModel.Ergebnisse.SingleOrDefault(e => e.KompetenzId == x.Id))).ToArray();
    }
    public IEnumerable<SsaPrintBasecompetencyModel> Basiskompetenzen { get; set; }
    public string Name { get; set; }
    public SsaPrintProfileModel Profil { get; set; }
    public IEnumerable<SsaPrintFormModel> Formulare { get; set; }
    public SsaPrintFormModel AktuellesFormular { get; set; }

    /// <summary>
    /// Left null by the constructor, so only a caller can fill it.
    /// </summary>
    public AverageCompetencyViewModel[] Durchschnittswerte { get; set; }
  }
}
