using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using Raldero.Components.Ribbon.Customization;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Edits a single ribbon group; when template groups are supplied, choosing one copies its caption,
/// special function and presentation conditions into the edited group.
/// </summary>
public class RibbonGroupEditViewModel : ViewModelBase
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonGroupEditViewModel"/>-Klasse.
    /// </summary>
    public RibbonGroupEditViewModel(RibbonGroup Group, System.Collections.Generic.IEnumerable<TemplateGroupViewModel> TemplateGroups) : this(Group)
    {
        // The supplied sequence is copied into a new collection, so later changes to the caller's
        // sequence do not reach the template list.
        this.TemplateGroups = new ObservableCollection<TemplateGroupViewModel>(TemplateGroups);
        // Set after the chained constructor, which has already collapsed the template picker; this
        // overrides that value.
        this.TemplateVisibility = Visibility.Visible;
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonGroupEditViewModel"/>-Klasse.
    /// </summary>
    /// <param name="Group">Gruppe, die bearbeitet werden soll.</param>
    public RibbonGroupEditViewModel(RibbonGroup Group)
    {
        this.Group = Group;
        // Without template groups there is nothing to pick from, so the picker stays hidden and
        // TemplateGroups stays null.
        this.TemplateVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Ruft die Gruppe ab oder legt sie fest, die bearbeitet werden soll.
    /// </summary>
    public RibbonGroup Group
    {
        get { return GetValue<RibbonGroup>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Stellt die aktuell ausgewählte Vorlagengruppe dar.
    /// </summary>
    public RibbonGroup SelectedTemplateGroup
    {
        get { return GetValue<RibbonGroup>(); }
        set
        {
            SetValue(value, SelectedTemplateGroupChanged);
        }
    }

    /// <summary>
    /// Wird aufgerufen, wenn sich die ausgewählte Vorlagengruppe ändert.
    /// </summary>
    private void SelectedTemplateGroupChanged()
    {
        // Clearing the selection leaves the group as it is; only a non-null template overwrites
        // it.
        if (SelectedTemplateGroup != null)
            ApplySelectedTemplateGroupData();
    }

    /// <summary>
    /// Überträgt die Werte der aktuell ausgewählten Vorlage in die zu bearbeitende Gruppe.
    /// </summary>
    private void ApplySelectedTemplateGroupData()
    {
        // Bezeichnung
        Group.Caption = SelectedTemplateGroup.Caption;

        // Spezialfunktion
        Group.SpecialFunction = SelectedTemplateGroup.SpecialFunction;

        // Filter
        if (SelectedTemplateGroup.PresentationConditions != null)
        {
            // The conditions go through their string form and are parsed back, so the group gets
            // its own operator instead of sharing the template's instance.
            string tmpAvailableFormula = SelectedTemplateGroup.PresentationConditions.LegacyToString();

            // An empty string from the template is stored as null rather than parsed, matching the
            // case where the template has no conditions at all.
            if (!string.IsNullOrEmpty(tmpAvailableFormula))
                Group.PresentationConditions = CriteriaOperator.Parse(tmpAvailableFormula);
            else
                Group.PresentationConditions = null;
        }
        else
        {
            // A template without conditions also clears any conditions the group already had;
            // template values always replace, never merge.
            Group.PresentationConditions = null;
        }
    }

    /// <summary>
    /// Ruft die vorhandenen Vorlagengruppen ab oder legt sie fest.
    /// </summary>
    public ObservableCollection<TemplateGroupViewModel> TemplateGroups
    {
        get { return GetValue<ObservableCollection<TemplateGroupViewModel>>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft sie Sichtbarkeit der Vorlagenauswahl ab oder legt sie fest.
    /// </summary>
    public Visibility TemplateVisibility
    {
        get { return GetValue<Visibility>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die auszuführende <see cref="Action"/> für die Filteraktion ab oder legt sie fest.
    /// </summary>
    public Action ApplyFilterAction { get; set; }
}
