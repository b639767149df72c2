/*
 * Groups the profile competencies that share one base competency id. It also carries the group's
 * selection, expansion state and averages. Every constructor goes through the main one, which
 * filters and orders the competencies. When a form is given, that constructor also links each
 * competency back to this group and sets which indicators are visible. Selection moves both ways.
 * Setting IsSelected pushes the value down to the competencies under a lock. SetIsSelected stores
 * a value without pushing it down. RefreshGroups works out IsSelected from the counts.
 * UpdateDurchschnittForForm chooses which form's averages the Form* properties read.
 */
using ISelectable = DevExpress.Xpf.WindowsUI.Internal.ISelectable;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI.Internal;
using Raldero.Components.UI;
using Raldero.Types.Attributes;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using System.Collections;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class BaseCompetencyViewModel : ViewModelBase, IExpandableChild, ISelectable, IComparable, IProfilingAverageValue
{
    private readonly ProfileViewModel Profile;
    public BaseCompetencyViewModel(Kompetenzen BaseCompetency)
        : this(BaseCompetency.ID, BaseCompetency.Bezeichnung, BaseCompetency.Beschreibung, null, null)
    {
    }
    public BaseCompetencyViewModel(Kompetenzen BaseCompetency, ProfileViewModel? Profile, AnalysisFormViewModel? Form)
        : this(BaseCompetency.ID, BaseCompetency.Bezeichnung, BaseCompetency.Beschreibung, Profile, Form)
    {
    }
    public BaseCompetencyViewModel(KompetenzModel BaseCompetency, ProfileViewModel? Profile, AnalysisFormViewModel? Form)
        : this(BaseCompetency.Id, BaseCompetency.Bezeichnung, string.Empty, Profile, Form)
    {
    }
    public BaseCompetencyViewModel(int BaseCompetencyId, string? baseCompetencyName, string? baseCompetencyNote, ProfileViewModel? Profile, AnalysisFormViewModel? Form)
    {
        this.Profile = Profile;
        Id = BaseCompetencyId;
        Bezeichnung = baseCompetencyName;
        Beschreibung = baseCompetencyNote;
        // A competency is kept if it is not deleted and has this base id. It also needs a
        // non-deleted competency with the same Id whose indicator list is null, or holds a
        // non-deleted indicator that appears in the form's template. With no form, any non-deleted
        // indicator counts. An empty indicator list excludes the competency. The result is ordered
        // by Reihenfolge, and it is null when there is no profile or no competency list.
        Kompetenzen = Profile?.Kompetenzen?.Where((ProfileCompetencyViewModel x) => !x.TechDaten.Geloescht && x.KompetenzId == BaseCompetencyId && Profile.Kompetenzen.Any((k) => !k.TechDaten.Geloescht && k.Id == x.Id && (k.Indikatoren?.Any(i => !(i.TechDaten?.Geloescht ?? false) && (Form?.Vorlage.Indikatoren.Any(vi => vi.IndikatorId == i.Id) ?? true)) ?? true)))?.OrderBy(static x => x.Reihenfolge).ToArray();
        if (Kompetenzen is not null && Form is not null)
        {
            foreach (ProfileCompetencyViewModel k in Kompetenzen)
            {
                k.Basiskompetenz = this;
                foreach (ProfileIndicatorViewModel i in k.Indikatoren ?? Enumerable.Empty<ProfileIndicatorViewModel>())
                {
                    // Only indicators listed in the form template are shown.
                    i.CurrentIsVisible = Form.Vorlage.Indikatoren.Any(x => x.IndikatorId == i.Id);
                }
            }
        }
    }
    public override string ToString()
    {
        return Bezeichnung ?? $"Id: {Id}";
    }

    /// <summary>
    /// Orders groups by the Reihenfolge of their first, lowest-ordered competency, and a group
    /// without competencies counts as 0. For example, groups starting at 3 and 5 compare negative.
    /// Null or any other type throws ArgumentException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        BaseCompetencyViewModel? other = obj as BaseCompetencyViewModel;
        if (other == null)
        {
            throw new ArgumentException();
        }
        return (Kompetenzen?.FirstOrDefault()?.Reihenfolge ?? 0).CompareTo(other.Kompetenzen?.FirstOrDefault()?.Reihenfolge ?? 0);
    }

    [DontShowInReport]
    public ProfileCompetencyViewModel[] Kompetenzen { get; set; }
    public int Id { get; set; }
    public string? Beschreibung { get; set; }
    public string? Bezeichnung { get; set; }
    /// <summary>
    /// The Form* properties read this form's Durchschnitte entry for this group, and give null
    /// while it is unset.
    /// </summary>
    public AnalysisFormViewModel? DisplayFormatItem;
    public void UpdateDurchschnittForForm(AnalysisFormViewModel form)
    {
        DisplayFormatItem = form;
        Changed(() => FormDurchschnitt);
        Changed(() => FormDurchschnittText);
        Changed(() => FormDurchschnittAkronym);
    }
    /// <summary>
    /// Distinct competencies reached through the profile's indicators whose Basiskompetenz is this
    /// very instance. This is null when there is no profile.
    /// </summary>
    public IEnumerable<ProfileCompetencyViewModel>? profileCompetencies => Profile?.indikatoren?.Select(x => x.Competency).Where(x => x.Basiskompetenz == this).Distinct();
    public int SelectedCompetenciesCount => profileCompetencies?.Count(x => x.IsSelected) ?? 0;
    public int CompetenciesCount => profileCompetencies?.Count() ?? 0;
    /// <summary>
    /// Also true when the group has no competencies, because 0 equals 0.
    /// </summary>
    public bool HasSelectedAllCompetenciesCount => SelectedCompetenciesCount == CompetenciesCount;
    public double? Durchschnitt
    {
        get { return GetValue<double?>(); }
        set { SetValue(value); }
    }
    public string DurchschnittText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public string DurchschnittAkronym
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public double? FormDurchschnitt => DisplayFormatItem?.Durchschnitte[this]?.Durchschnitt;
    public string? FormDurchschnittText => DisplayFormatItem?.Durchschnitte[this]?.DurchschnittText;
    public string? FormDurchschnittAkronym => DisplayFormatItem?.Durchschnitte[this]?.DurchschnittAkronym;
    public bool IsSelected
    {
        get
        {
            return GetValue<bool>();
        }
        // The value is stored only while the group-selecting shortcut is held; otherwise the
        // assignment is ignored.
        set
        {
            if (KeyboardManager.HoldsShortcutForGroupSelecting())
            {
                SetValue(value, OnIsSelectedChanged);
            }
        }
    }
    private void OnIsSelectedChanged()
    {
        LockSelection();
        // Uses the profile recorded by the last SetIsSelected call. ToArray takes a snapshot,
        // because changing IsSelected would otherwise alter the sequence being filtered. The lock
        // makes any call back into SetIsSelected during the loop return early.
        foreach (ProfileCompetencyViewModel c in CurrentProfile.Kompetenzen.Where(c => c.Basiskompetenz == this && c.IsSelected != IsSelected).ToArray())
        {
            c.SetIsSelected(IsSelected);
        }
        UnlockSelection();
        RaisePropertiesChanged(
            ()=> SelectedCompetenciesCount,
            ()=> CompetenciesCount,
            ()=> HasSelectedAllCompetenciesCount);
    }
    private void UnlockSelection()
    {
        SetIsSelectedIsLocked = false;
    }
    private void LockSelection()
    {
        SetIsSelectedIsLocked = true;
    }
    private bool SetIsSelectedIsLocked;
    public bool IsExpanded
    {
        get => GetValue<bool>();
        // The old value in the event is taken as the negation of the new one.
        set => SetValue(value, () => IsExpandedChanged?.Invoke(this, new ValueChangedEventArgs<bool>(!value, value)));
    }
    public double CollapseWidth { get; set; }
    public double ExpandedWidth { get; set; }
    public event ValueChangedEventHandler<bool>? IsExpandedChanged;

    public ProfileFormViewModel CurrentForm;
    public ProfileViewModel CurrentProfile;
    /// <summary>
    /// Stores the selection without pushing it down to the competencies and records the profile
    /// used later by OnIsSelectedChanged. It does nothing while the group is pushing its own
    /// selection down.
    /// </summary>
    public void SetIsSelected(ProfileViewModel currentProfile, ProfileFormViewModel currentForm, bool newIsSelected)
    {
        if (SetIsSelectedIsLocked) return;
        SetValue(newIsSelected, propertyName: nameof(IsSelected));
        CurrentForm = currentForm;
        CurrentProfile = currentProfile;
        RaisePropertiesChanged(
            ()=> SelectedCompetenciesCount,
            ()=> CompetenciesCount,
            ()=> HasSelectedAllCompetenciesCount);
    }

    protected override bool ChangeTrackingEnabled => false;
    public void RefreshGroups()
    {
        // IsSelected becomes true only when every competency is selected, so a partly selected
        // group reads as unselected.
        SetValue(HasSelectedAllCompetenciesCount, propertyName: nameof(IsSelected));
        RaisePropertiesChanged(
            () => CompetenciesCount, 
            () => SelectedCompetenciesCount, 
            () => HasSelectedAllCompetenciesCount,
            () => IsSelected);
    }

    public BaseCompetencyViewModel SetContext(ProfileViewModel? profile, AnalysisFormViewModel? form)
    {
        return this;
    }
}
