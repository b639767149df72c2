/*
 * Builds print data for one filled form. It keeps the profile's competency areas that share at
 * least one indicator with the form's template. It adds one entry per distinct base competency,
 * paired with the form result whose KompetenzId equals that base competency's Id.
 */
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintFormModel
  {
    public SsaPrintFormModel(ProfileViewModel Profile, AnalysisFormViewModel SourceForm)
    {
      InterneFormularNr = SourceForm.Id;
      Name = SourceForm.Bezeichnung;
      Formularvorlage = SourceForm.Vorlage.Bezeichnung;
      int[] formUsedIndis = SourceForm.Vorlage.Indikatoren.Select(x => x.IndikatorId).ToArray();
      // A competency is dropped when none of its indicators appears in the template.
      Kompenzenbereiche = Profile.Kompetenzen.Where(x => x.Indikatoren.Any(i => formUsedIndis.Contains(i.Id))).Select(y => new SsaPrintCompetencyModel(y, SourceForm)).ToArray();
      // SingleOrDefault throws if the form holds two results with that id, and passes null if
      // there is none.
      Basiskompetenzen = Profile.Kompetenzen.Select(x => x.Basiskompetenz).Distinct().Select(x => new SsaPrintBasecompetencyModel(x, SourceForm.Ergebnisse.SingleOrDefault(e => e.KompetenzId == x.Id))).ToArray();
    }

    public IEnumerable<SsaPrintBasecompetencyModel> Basiskompetenzen { get; set; }
    public string Formularvorlage { get; set; }
    public IEnumerable<SsaPrintCompetencyModel> Kompenzenbereiche { get; set; }
    public string Name { get; set; }
    public long InterneFormularNr { get; set; }
    /// <summary>
    /// Starts false, and this constructor does not set it.
    /// </summary>
    public bool FormularDrucken { get; set; }
  }
}
