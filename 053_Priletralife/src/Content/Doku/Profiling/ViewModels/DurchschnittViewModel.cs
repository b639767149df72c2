/*
 * Holds an average as a number together with its text and acronym. Each value lives in the base
 * class's GetValue/SetValue property store, and change tracking is switched off.
 */
using Raldero.Components.UI;
using Priletra.life.Content.Doku.Profiling.Models;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

internal class DurchschnittViewModel : ViewModelBase, IProfilingAverageValue
{
    public double? Durchschnitt
    {
        get { return GetValue<double?>(); }
        set { SetValue(value); }
    }
    public string? DurchschnittText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public string? DurchschnittAkronym
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    protected override bool ChangeTrackingEnabled => false;
}
