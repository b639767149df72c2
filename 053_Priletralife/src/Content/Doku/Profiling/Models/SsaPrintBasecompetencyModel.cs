/*
 * Holds print data for one base competency, with two ways to build it. The analysis-wide
 * constructor keeps the id, the competencies that belong to it and the analysis result. The
 * per-form constructor takes a form result and copies the averages of the matching competence.
 */
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintBasecompetencyModel
  {
    /// <summary>
    /// Used for the whole analysis: when value is null, the assessment and support need stay null,
    /// while the id and name are still copied.
    /// </summary>
    public SsaPrintBasecompetencyModel (BaseCompetencyViewModel SourceBasecompetency, ProfileCompetencyViewModel[] competencies, AnalysisResultsViewModel value)
    {
      InterneId = SourceBasecompetency.Id;
      Name = SourceBasecompetency.Bezeichnung;
      Einschätzung = value?.Bewertung;
      Förderbedarf = value?.Förderbedarf;
      Competencies = competencies;
     }

    /// <summary>
    /// Used for a single form: InterneId stays 0 and Competencies stays null. The average fields
    /// are set only if the result's KompetenzId matches a competence of this base competency.
    /// </summary>
    public SsaPrintBasecompetencyModel (BaseCompetencyViewModel SourceBasecompetency, AnalysisFormResultsViewModel result)
    {
      Name = SourceBasecompetency.Bezeichnung;
      if (result != null)
      {
        Einschätzung = result?.Bewertung;
        Förderbedarf = result?.Förderbedarf;
        // SingleOrDefault throws if two competences share the id. If none matches, the averages
        // stay null.
        var competence = SourceBasecompetency.Kompetenzen.SingleOrDefault(x => x.Id == result.KompetenzId);
        if (competence != null)
        {
          Durchschnittskalkulationswert = competence.Durchschnitt;
          Durchschnittswert = competence.DurchschnittAkronym;
          Durchschnittswertbeschreibung = competence.DurchschnittText;
        }
      }
    }
    public double? Durchschnittskalkulationswert { get; set; }
    public string Durchschnittswertbeschreibung { get; set; }
    public string Durchschnittswert { get; set; }
    public IEnumerable<SsaPrintAveragevalueModel> Durschnittswerte { get; set; }
    public readonly ProfileCompetencyViewModel[] Competencies;
    public string Förderbedarf { get; set; }
    public string Einschätzung { get; set; }
    public string Name { get; set; }
    public int InterneId { get; set; }
  }
}
