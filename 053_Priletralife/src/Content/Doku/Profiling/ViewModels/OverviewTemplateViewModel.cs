/*
 * Holds one row of the profile-template list, with values copied from a ProfilingTemplate result.
 * The parameterless constructor leaves every value at its default. With IsNewFakeEntry set, the
 * row serves as an entry for creating an empty profile or duplicating the selected one, and its
 * description text changes to match. Only IsSelected goes through the base class's
 * GetValue/SetValue, and change tracking is off.
 */
using DevExpress.Xpf.WindowsUI.Internal;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.common;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

using Raldero.Components.UI;

using Raldero.Infrastructure.Extensions;

using System.Diagnostics.CodeAnalysis;

[SuppressMessage("Major Code Smell", "S3459:Unassigned members should be removed", Justification = "<Ausstehend>")]

public class OverviewTemplateViewModel : ViewModelBase, ISelectable
{
    
    #region constructors
    public OverviewTemplateViewModel(ProfilingTemplate data)
    {
        ReadValues(data);
    }

    /// <summary>
    /// No values are read; counts stay 0 and strings null.
    /// </summary>
    public OverviewTemplateViewModel()
    {
    }
    private void ReadValues(ProfilingTemplate data)
    {
        TemplateId = data.TemplateId;
        Bezeichnung = data.Bezeichnung;
        FormCount = data.FormCount;
        CompetencyCount = data.CompetencyCount;
        IndicatorCount = data.IndicatorCount;
        Aufrunden = data.Aufrunden;
        MandantID = data.MandantID;
        TechDaten = data.TechDaten;
        Eigenschaften = data.Eigenschaften;
    }

    #endregion

    /// <summary>
    /// For the fake entry the counts are ignored and a fixed prompt is shown; otherwise areas,
    /// forms and indicators are described by count.
    /// </summary>
    public string GeneratedDescription
        => IsNewFakeEntry ? "Ein leeres Profil erstellen oder das ausgewählte duplizieren."
        : $"{CompetencyCount.SelectCase("Kein Bereich", "Ein Bereich", "{} Bereiche")}, sowie {FormCount.SelectCase("kein Formular", "ein Formular", "{} Formulare")} mit {IndicatorCount.SelectCase("keinem Indikator", "einem Indikator", "insgesamt {} Indikatoren")}.";


    public string Eigenschaften { get; set; }
    public TechDatenType TechDaten { get; set; }
    public int? MandantID { get; set; }
    public bool Aufrunden { get; set; }

    public int IndicatorCount { get; set; }
    public int CompetencyCount { get; set; }
    public int FormCount { get; set; }
    public string Bezeichnung { get; set; }
    public int TemplateId { get; set; }

    #region view properties
    /// <summary>
    /// Selection goes through GetValue/SetValue so the view can track it, unlike the plain
    /// properties above.
    /// </summary>
    public bool IsSelected { get => GetValue<bool>(); set => SetValue(value); }
    #endregion

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Only changes GeneratedDescription here; nothing in this class sets it.
    /// </summary>
    public bool IsNewFakeEntry { get; set; }
}
