/*
 * Wraps a KostenstelleViewModel as Data for the edit dialog and offers the checks the caller runs
 * on its number, Bezeichnung and Kurzbezeichnung.
 */
using System.Collections.Generic;
using System.Linq;

using Raldero.Components.UI;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

public class KostenstelleEditViewModel : ViewModelBase
{
    public KostenstelleEditViewModel(KostenstelleViewModel kdvm)
    {
        Data = kdvm; // Workaround: binding does not work with metaviewmodels? (6.2.6.0187)
    }

    public KostenstelleViewModel Data { get => GetValue<KostenstelleViewModel>(); set => SetValue(value); }

    protected override bool ChangeTrackingEnabled => true;

    /// <summary>
    /// Compares ordinally and case-insensitively, so "K10" clashes with a known "k10". An empty
    /// knownNumbers counts as unique.
    /// </summary>
    public bool IsNumberUnique(IEnumerable<string> knownNumbers)
    {
        return !knownNumbers.Any(x => x.Equals(Data.KostenstellenNr, System.StringComparison.OrdinalIgnoreCase));
    }
    public bool IsNumberSet()
    {
        return !string.IsNullOrEmpty(Data.KostenstellenNr);
    }
    public bool IsBeschreibungSet()
    {
        return !string.IsNullOrEmpty(Data.Bezeichnung);
    }

    public bool IsKurzBeschreibungSet()
    {
        return !string.IsNullOrEmpty(Data.Kurzbezeichnung);
    }
}
