/*
 * Edit state for one ribbon category, with an optional list of template categories to copy from.
 * The constructor records the category's caption and presentation conditions as a string snapshot;
 * choosing a template overwrites both on the edited category, and RestoreValues writes the
 * snapshot back. The two-argument constructor chains to the one-argument one first, so the
 * snapshot is always taken and TemplateVisibility is then switched from Collapsed to Visible.
 */
using DevExpress.Mvvm;
using Raldero.Components.Ribbon.Customization;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;

namespace Priletra.life.Ribbon.Customization;

public class RibbonCategoryEditViewModel : ViewModelBase
{
    public RibbonCategoryEditViewModel(RibbonCategory Category, IEnumerable<RibbonCategory> TemplateCategories) : this(Category)
    {

        this.TemplateCategories = new ObservableCollection<RibbonCategory>(TemplateCategories);
        TemplateVisibility = Visibility.Visible;
    }

    /// <summary>
    /// Snapshot taken at construction, before any template is applied, so RestoreValues undoes
    /// template choices as well as direct edits.
    /// </summary>
    readonly string? PreviousCaption;
    readonly string? PreviousPresentationCondition;

    /// <summary>
    /// Null or empty stored conditions clear the category's conditions; otherwise the string is
    /// parsed back into a new CriteriaOperator.
    /// </summary>
    internal void RestoreValues()
    {
        Category.Caption = PreviousCaption;
        if (!string.IsNullOrEmpty(PreviousPresentationCondition))
            Category.PresentationConditions = DevExpress.Data.Filtering.CriteriaOperator.Parse(PreviousPresentationCondition);
        else
            Category.PresentationConditions = null;
    }

    public RibbonCategoryEditViewModel(RibbonCategory Category)
    {
        this.Category = Category;

        PreviousCaption = Category.Caption;

        // With no conditions the snapshot stays null, which RestoreValues treats as "clear
        // conditions".
        if (Category.PresentationConditions != null)
            PreviousPresentationCondition = Category.PresentationConditions.LegacyToString();

        TemplateVisibility = Visibility.Collapsed;
    }

    public RibbonCategory? Category
    {
        get => GetValue<RibbonCategory>();
        set => SetValue(value);
    }

    public RibbonCategory? SelectedTemplateCategory
    {
        get => GetValue<RibbonCategory>();
        set => SetValue(value, SelectedTemplateCategoryChanged);
    }

    /// <summary>
    /// Setting the selection to null leaves the edited category unchanged.
    /// </summary>
    void SelectedTemplateCategoryChanged()
    {
        if (SelectedTemplateCategory is not null)
            ApplySelectedTemplateCategoryData();
    }

    void ApplySelectedTemplateCategoryData()
    {
        Category.Caption = SelectedTemplateCategory.Caption;
        if (SelectedTemplateCategory.PresentationConditions != null)
        {
            // Conditions are copied by converting to a string and parsing it again, so the edited
            // category gets its own operator rather than the template's; an empty string clears
            // them.
            var criteriaString = SelectedTemplateCategory.PresentationConditions.LegacyToString();
            if (!string.IsNullOrEmpty(criteriaString))
                Category.PresentationConditions = DevExpress.Data.Filtering.CriteriaOperator.Parse(criteriaString);
            else
                Category.PresentationConditions = null;
        }
        else
            Category.PresentationConditions = null;
    }


    public ObservableCollection<RibbonCategory>? TemplateCategories
    {
        get => GetValue<ObservableCollection<RibbonCategory>>();
        set => SetValue(value);
    }

    public Visibility TemplateVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }

    public Action? ApplyFilterAction { get; set; }
}
