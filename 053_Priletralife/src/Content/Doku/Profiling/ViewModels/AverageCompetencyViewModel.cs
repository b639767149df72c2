/*
 * Builds one table row of competency averages for a profile analysis. The row holds a leading
 * average cell across the selected forms, left out when there is only one form, followed by one
 * cell per non-null form. For an indicator row, the constructor calls GetAverageDisplayValue and
 * GetDisplayValue. These turn scored values into ranks on the template's point scale, average and
 * round them, and write the result onto the competency, onto each form's entry for the base
 * competency, and onto the base competency. Summary rows compute nothing and only read those
 * stored acronyms, so they depend on indicator rows of the same base competency being built first.
 */
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class AverageCompetencyViewModel : ViewModelBase
{
    public AverageCompetencyViewModel(ProfileCompetencyViewModel indicator, AnalysisFormViewModel[] forms, AnalysisViewModel analysis, bool isSummary = false)
    {
        IsSummary = isSummary;
        // A summary row drops the indicator, which makes IsBaseCompetency true. The conditions
        // below test !isSummary alongside it, so summary rows never get the base-competency
        // labels.
        OriginIndicator = isSummary ? null : indicator;

        // With a single form the leading average cell becomes null, and the final Where removes
        // it.
        var isSingleForm = forms.Length == 1;

        // The array element and the Concat argument are both evaluated before Concat runs. So
        // GetAverageDisplayValue runs before the per-form GetDisplayValue calls, and those later
        // calls overwrite the competency's Durchschnitt fields last. In summary mode, a form
        // lacking an entry for the base competency yields the acronym of a fresh
        // DurchschnittViewModel, shown as "--" when it is null.
        Values = new[]
        {
            isSingleForm ? null :
            new AverageValueViewModel(null, IsBaseCompetency && !isSummary
                ? "Durchschnitt"
                : isSummary
                ? indicator.Basiskompetenz.DurchschnittAkronym
                : GetAverageDisplayValue(indicator, analysis), indicator == null, true, isSummary)
        }.Concat
        (
            forms.Where(f => f != null).Select(x => new AverageValueViewModel(x, IsBaseCompetency && !isSummary
                ? (isSingleForm ? "Durchschnitt" : x.Bezeichnung)
                : isSummary
                    ? x.Durchschnitte.GetValueOrDefault(indicator.Basiskompetenz, new DurchschnittViewModel()).DurchschnittAkronym ?? "--"
                    : GetDisplayValue(x, indicator, analysis), indicator == null, false, isSummary)).ToArray()
        ).Where(x => x != null).ToArray();
    }

    /// <summary>
    /// Averages one competency across all selected forms and returns the acronym of the resulting
    /// point. As side effects, it refreshes the per-form and base-competency averages.
    /// </summary>
    private string GetAverageDisplayValue(ProfileCompetencyViewModel Competency, AnalysisViewModel analysis)
    {
        var Analysis = analysis.Profilvorlage;
        var SortedPoints = Analysis.Punkte.OrderBy(x => x.Reihenfolge).ToList();
        // Reversing when rounding up makes rank 1 the highest Reihenfolge. Ties are then rounded
        // toward the higher order. With Reihenfolge 1..4, Reihenfolge 4 gets rank 1.
        if (Analysis.Aufrunden) SortedPoints.Reverse();

        // Keeps values from every selected form that carry a point and whose indicator belongs to
        // this competency.
        var Entries = analysis.SelectedForms.SelectMany(x => x.Werte).Where(y => y.Value.PunkteId.HasValue && analysis.SelectedForms.SelectMany(x => x.Vorlage.Indikatoren).Any(i => Competency.Indikatoren.Any(ci => ci.Id == y.Value.IndikatorId))).ToArray();
        // Maps point Id to a 1-based rank given by list position. For example, four points in
        // ascending Reihenfolge without rounding up get ranks 1 to 4.
        var Points = SortedPoints.Select(y => new KeyValuePair<int, int>(y.Id, SortedPoints.IndexOf(y) + 1)).ToList();

        // Values whose point is not in the template's scale are dropped before averaging.
        var points = Entries.Where(x => Points.Any(y => y.Key == x.Value.PunkteId!)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId!).Value).ToArray();
        var average = points.Any() ? points.Average() : double.NaN;
        // An exact .5 (within .001) goes down to the lower rank. Other values round
        // to nearest. Ranks 2 and 3 give 2.5, which becomes 2; ranks 2, 2 and 3 give 2.33,
        // which becomes 2.
        var FormRoundedAverageValue = Math.Abs(average - Math.Floor(average) - .5) < .001 ? Math.Floor(average) : Math.Round(average);

        // The rounded mean of ranks lies within the range of the ranks. It is looked up back to
        // its Id and then to the point itself.
        var AveragePoint = double.IsNaN(average) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - FormRoundedAverageValue) < .001).Key);
        // With no scored entries, average is NaN. Nothing is written, and "--" is returned.
        if (!double.IsNaN(average))
        {
            // Durchschnitt stores the rank, not the point's Reihenfolge.
            Competency.Durchschnitt = FormRoundedAverageValue;
            Competency.DurchschnittText = double.IsNaN(average) ? null : AveragePoint!.Bezeichnung;
            Competency.DurchschnittAkronym = double.IsNaN(average) ? null : AveragePoint!.Kürzel;

            // Loops over all Formulare, not only the selected ones. It scores the indicators of
            // every competency in the base competency, so each value is a base-competency average
            // per form.
            foreach (var form in analysis.Formulare)
            {
                var FormPoints = form.Werte.Where(y => y.Value.PunkteId.HasValue && form.Vorlage.Indikatoren.Any(i => Competency.Basiskompetenz.Kompetenzen.SelectMany(x => x.Indikatoren).Any(ci => ci.Id == y.Value.IndikatorId))).Where(x => Points.Any(y => y.Key == x.Value.PunkteId!)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId!).Value).ToArray();
                var FormArtihmeticMean = FormPoints.Any() ? FormPoints.Average() : double.NaN;
                var FormAverageValue = Math.Abs(FormArtihmeticMean - Math.Floor(FormArtihmeticMean) - .5) < .001 ? Math.Floor(FormArtihmeticMean) : Math.Round(FormArtihmeticMean);

                var FormAveragePoint = double.IsNaN(FormArtihmeticMean) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - FormAverageValue) < .001).Key);
                if (!double.IsNaN(FormArtihmeticMean))
                {
                    // Entries are keyed by the base competency. Calls made for sibling
                    // competencies therefore overwrite the same entry with the same recomputed
                    // value.
                    var Competencylevel = form.Durchschnitte.GetOrAdd(Competency.Basiskompetenz, new DurchschnittViewModel());
                    Competencylevel.DurchschnittText = double.IsNaN(FormArtihmeticMean) ? null : FormAveragePoint!.Bezeichnung;
                    Competencylevel.DurchschnittAkronym = double.IsNaN(FormArtihmeticMean) ? null : FormAveragePoint!.Kürzel;
                    Competencylevel.Durchschnitt = FormAverageValue;
                }
            }

            // Averages the siblings' already rounded ranks, counting only those with a stored
            // non-NaN Durchschnitt. The result therefore reflects the siblings computed so far.
            // For example, stored ranks 2 and 3 give 2.5, which becomes 2.
            var BaseArray = Competency.Basiskompetenz.Kompetenzen.Where(x => x.Durchschnitt.HasValue && !double.IsNaN(x.Durchschnitt!.Value)).Select(x => x.Durchschnitt!.Value).ToArray();
            var BaseArtihmeticMean = BaseArray.Any() ? BaseArray.Average() : double.NaN;
            var BaseAverageValue = Math.Abs(BaseArtihmeticMean - Math.Floor(BaseArtihmeticMean) - .5) < .001 ? Math.Floor(BaseArtihmeticMean) : Math.Round(BaseArtihmeticMean);

            var BaseAveragePoint = double.IsNaN(BaseArtihmeticMean) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - BaseAverageValue) < .001).Key);
            if (!double.IsNaN(BaseArtihmeticMean))
            {
                Competency.Basiskompetenz.Durchschnitt = BaseAverageValue;
                Competency.Basiskompetenz.DurchschnittText = double.IsNaN(BaseArtihmeticMean) ? null : BaseAveragePoint!.Bezeichnung;
                Competency.Basiskompetenz.DurchschnittAkronym = double.IsNaN(BaseArtihmeticMean) ? null : BaseAveragePoint!.Kürzel;
            }

            // Returns the point's Kürzel for this competency's average, not the base-competency
            // one.
            return AveragePoint.Kürzel;
        }
        else return "--";
    }

    /// <summary>
    /// Does the same as GetAverageDisplayValue, except that the competency's own average draws only
    /// on the values of the given form.
    /// </summary>
    private string GetDisplayValue(AnalysisFormViewModel Form, ProfileCompetencyViewModel Competency, AnalysisViewModel analysis)
    {
        var Analysis = analysis.Profilvorlage;
        var SortedPoints = Analysis.Punkte.OrderBy(x => x.Reihenfolge).ToList();
        if (Analysis.Aufrunden) SortedPoints.Reverse();

        // Only this form's values count toward the returned cell.
        var Entries = Form.Werte.Where(y => y.Value.PunkteId.HasValue && Form.Vorlage.Indikatoren.Any(i => Competency.Indikatoren.Any(ci => ci.Id == y.Value.IndikatorId))).ToArray();
        var Points = SortedPoints.Select(y => new KeyValuePair<int, int>(y.Id, SortedPoints.IndexOf(y) + 1)).ToList();

        var points = Entries.Where(x => Points.Any(y => y.Key == x.Value.PunkteId!)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId!).Value).ToArray();
        var average = points.Any() ? points.Average() : double.NaN;

        var RoundedAverageValue = Math.Abs(average - Math.Floor(average) - .5) < .001 ? Math.Floor(average) : Math.Round(average);

        var AveragePoint = double.IsNaN(average) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - RoundedAverageValue) < .001).Key);
        if (!double.IsNaN(average))
        {
            Competency.Durchschnitt = RoundedAverageValue;
            Competency.DurchschnittText = double.IsNaN(average) ? null : AveragePoint!.Bezeichnung;
            Competency.DurchschnittAkronym = double.IsNaN(average) ? null : AveragePoint!.Kürzel;

            // Per-form and base-competency averages are recomputed exactly as in
            // GetAverageDisplayValue. Every non-summary cell therefore refreshes them.
            foreach (var form in analysis.Formulare)
            {
                var FormPoints = form.Werte.Where(y => y.Value.PunkteId.HasValue && form.Vorlage.Indikatoren.Any(i => Competency.Basiskompetenz.Kompetenzen.SelectMany(x => x.Indikatoren).Any(ci => ci.Id == y.Value.IndikatorId))).Where(x => Points.Any(y => y.Key == x.Value.PunkteId!)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId!).Value).ToArray();
                var FormAverage = FormPoints.Any() ? FormPoints.Average() : double.NaN;
                var FormRoundedAverageValue = Math.Abs(FormAverage - Math.Floor(FormAverage) - .5) < .001 ? Math.Floor(FormAverage) : Math.Round(FormAverage);

                var FormAveragePoint = double.IsNaN(FormAverage) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - FormRoundedAverageValue) < .001).Key);
                if (!double.IsNaN(FormAverage))
                {
                    var Competencylevel = form.Durchschnitte.GetOrAdd(Competency.Basiskompetenz, new DurchschnittViewModel());
                    Competencylevel.DurchschnittText = double.IsNaN(FormAverage) ? null : FormAveragePoint!.Bezeichnung;
                    Competencylevel.DurchschnittAkronym = double.IsNaN(FormAverage) ? null : FormAveragePoint!.Kürzel;
                    Competencylevel.Durchschnitt = FormRoundedAverageValue;
                }
            }

            var BaseArray = Competency.Basiskompetenz.Kompetenzen.Where(x => x.Durchschnitt.HasValue && !double.IsNaN(x.Durchschnitt!.Value)).Select(x => x.Durchschnitt!.Value).ToArray();
            var BaseAverage = BaseArray.Any() ? BaseArray.Average() : double.NaN;
            var BaseRoundedAverageValue = Math.Abs(BaseAverage - Math.Floor(BaseAverage) - .5) < .001 ? Math.Floor(BaseAverage) : Math.Round(BaseAverage);

            var BaseAveragePoint = double.IsNaN(BaseAverage) ? null : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - BaseRoundedAverageValue) < .001).Key);
            if (!double.IsNaN(BaseAverage))
            {
                Competency.Basiskompetenz.Durchschnitt = BaseRoundedAverageValue;
                Competency.Basiskompetenz.DurchschnittText = double.IsNaN(BaseAverage) ? null : BaseAveragePoint!.Bezeichnung;
                Competency.Basiskompetenz.DurchschnittAkronym = double.IsNaN(BaseAverage) ? null : BaseAveragePoint!.Kürzel;
            }

            return AveragePoint.Kürzel;
        }
        else return "--";
    }

    /// <summary>
    /// Cells of the row, with the average cell first when there are several forms.
    /// </summary>
    public IEnumerable<AverageValueViewModel> Values { get; set; }

    /// <summary>
    /// Null for summary rows and base-competency rows. IsBaseCompetency depends on this.
    /// </summary>
    [DontShowInReport]
    public ProfileCompetencyViewModel OriginIndicator { get; set; }
    /// <summary>
    /// Base-competency rows take their label from BaseCompetency, so it must be set before RowText
    /// is read. Otherwise the label comes from the indicator.
    /// </summary>
    public string RowText => IsSummary ? "Durchschnittswert:" : IsBaseCompetency ? BaseCompetency.Bezeichnung : OriginIndicator.Bezeichnung;
    public string RowDescription => IsSummary ? "Der Durchschnittswert ist der Mittelwert aller in der Basiskompetenz enthaltenen Indikatoren, die bewertet wurden." : IsBaseCompetency ? "Die Zeilen enthalten die Kompetenzbereiche, die Spalten die Durchschnittswerte der ausgewählten Formulare." : OriginIndicator.Beschreibung;
    public bool IsBaseCompetency => OriginIndicator == null;

    public bool IsSummary { get; set; }

    /// <summary>
    /// The constructor never sets this. It is read only by RowText for base-competency rows.
    /// </summary>
    [DontShowInReport]
    public BaseCompetencyViewModel BaseCompetency { get; set; }
    /// <summary>
    /// Tracking is disabled for this view model, which only holds computed display values.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
