/*
 * Holds one read-only row of the profiling overview list, filled from a ProfilingTnAnalysis result
 * instead of a ProfilingTn entity. The analysis constructor copies every column and keeps only a
 * stub entity holding the profile id as OriginalItem. The ProfilingTn read and write overrides do
 * nothing, and change tracking is off.
 */
using DevExpress.Xpf.WindowsUI.Internal;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.common;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class OverviewAnalysisViewModel : SingleDbDataItemViewModel<ProfilingTn>, ISelectable
{
    public OverviewAnalysisViewModel(ProfilingTn data) : base(data) { }
    public OverviewAnalysisViewModel(ProfilingTnAnalysis data)
    {
        ReadValues(data);
        // The stub carries only the id, enough to identify the profile without loading the entity.
        OriginalItem = new ProfilingTn { ID = data.TnProfileId };
    }
    /// <summary>
    /// Empty, so the entity constructor fills none of the display values.
    /// </summary>
    public override void ReadValues(ProfilingTn data) { }

    public override void WriteValues(ProfilingTn Item) { }

    public void ReadValues(ProfilingTnAnalysis data)
    {
        TnProfileId = data.TnProfileId;
        TnId = data.TnId;
        ProfileTemplateId = data.ProfileTemplateId;
        Bezeichnung = data.Bezeichnung;
        ProfileTemplateBezeichnung = data.ProfileTemplateBezeichnung;
        ProfileTemplateEigenschaften = data.ProfileTemplateEigenschaften;
        // A missing form count is shown as zero.
        FormsCount = data.FormsCount ?? 0;
        Eigenschaften = data.Eigenschaften;
        // A missing visibility falls back to the enum's default value.
        Sichtbarkeit = data.Sichtbarkeit.GetValueOrDefault();
        Name = data.Name ;
        ErledigungProzent = data.ErledigungProzent;
        Markierungen = data.Markierungen;
        Handlungsbedarf = data.Handlungsbedarf;
        TechDaten = data.TechDaten;
    }

    /// <summary>
    /// When no template name is present, the text shows "(kein Profil!)" in its place.
    /// </summary>
    public string GeneratedDescription => $"Basiert auf dem Profil \"{ProfileTemplateBezeichnung ?? "(kein Profil!)"}\" und enthält {FormsCount.SelectCase("kein Formular", "ein Formular", "{} Formulare")}.";
    public EntryBaseCategoryLinks[] Markierungen { get; set; }
    public TechDatenType TechDaten { get; set; }
    public HandlungsbedarfType Handlungsbedarf { get; set; }
    public double? ErledigungProzent { get; set; }
    public string Name { get; set; }
    public Sichtbarkeit Sichtbarkeit { get; set; }
    public string Eigenschaften { get; set; }

    public int FormsCount { get; set; }
    public string ProfileTemplateEigenschaften { get; set; }
    public string ProfileTemplateBezeichnung { get; set; }
    public string Bezeichnung { get; set; }
    public int ProfileTemplateId { get; set; }
    public int TnId { get; set; }
    public long TnProfileId { get; set; }

    #region view props
    /// <summary>
    /// Unlike the plain auto-properties, selection goes through GetValue/SetValue so the view can
    /// track it.
    /// </summary>
    public bool IsSelected { get => GetValue<bool>(); set => SetValue(value); }
    #endregion
    protected override bool ChangeTrackingEnabled => false;
    public override bool SupportsTechDaten => true;
}
