/*
 * Wraps one link row between a profiling form and an indicator for the UI. ReadValues copies the
 * form and indicator ids out of the entity, wraps the linked indicator in its own view model and
 * then resets change tracking. WriteValues copies back only the two ids, so Indikator, Formular
 * and IsSelected are held in the view model alone.
 */
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using DevExpress.Xpf.WindowsUI.Internal;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class ProfileFormIndicatorViewModel : SingleDbDataItemViewModel<ProfilingVorlagenFormulareIndikatoren>, ISelectable
{
    public ProfileFormIndicatorViewModel()
    {
    }

    public ProfileFormIndicatorViewModel(ProfilingVorlagenFormulareIndikatoren dbItem) : base(dbItem)
    {
    }

    public override void ReadValues(ProfilingVorlagenFormulareIndikatoren Item)
    {
        FormularId = Item.FormularID;
        IndikatorId = Item.IndikatorID;
        // The nested view model receives only the linked entity; its other two constructor
        // arguments are passed as null.
        Indikator = new ProfileIndicatorViewModel(Item.Indikator, null, null);


        ResetChangeTracker();
    }


    /// <summary>
    /// FormularId and IndikatorId are plain auto-properties that never go through SetValue, unlike
    /// the properties below.
    /// </summary>
    public int FormularId { get; set; }

    public int IndikatorId { get; set; }

    public ProfileIndicatorViewModel Indikator
    {
        get => GetValue<ProfileIndicatorViewModel>();
        set => SetValue(value);
    }

    public ProfileFormViewModel Formular
    {
        get => GetValue<ProfileFormViewModel>();
        set => SetValue(value);
    }

    public override void WriteValues(ProfilingVorlagenFormulareIndikatoren Item)
    {
        WriteValue(FormularId, Item.FormularID, v => Item.FormularID = v);
        WriteValue(IndikatorId, Item.IndikatorID, v => Item.IndikatorID = v);
    }
    public override bool SupportsTechDaten => false;

    public bool IsSelected
    {
        get => GetValue<bool>();
        set => SetValue(value, OnIsSelectedChanged);
    }

    private void OnIsSelectedChanged()
    {
    }
}
