/*
 * Copies the name, the average acronym and text, and the numeric average of one
 * ProfileCompetencyViewModel into a flat object with settable properties; a null source throws
 * when the constructor reads it.
 */
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.Resources;

namespace Priletra.life.Content.Doku.Profiling.Models;

public class SsaPrintAveragevalueModel
{
    public SsaPrintAveragevalueModel(ProfileCompetencyViewModel SourceAverageModel)
    {
        Name = SourceAverageModel.Bezeichnung;
        Wert = SourceAverageModel.DurchschnittAkronym;
        Wertbeschreibung = SourceAverageModel.DurchschnittText;
        Kalkulationswert = SourceAverageModel.Durchschnitt;
    }

    public double? Kalkulationswert { get; set; }
    public string? Wert { get; set; }
    public string? Wertbeschreibung { get; set; }
    public string? Name { get; set; }
}
