/*
 * A DevExpress ComboBoxEdit for choosing categories, plus the small view models it shows, all tied
 * to one shared CategoryViewViewModel. When its template is applied, the combo box makes that
 * parent model its DataContext and puts the checked category into the OuterSettings template part.
 * It also reports popup open and close to the parent. CategoryEntryViewModel maps IsSelected onto
 * either the parent's CheckedCategory (single mode) or CheckedCategories (multi mode).
 * CategoryCommandEntryViewModel runs deselect-all or the category dialog on the parent, and
 * CategoryDisplayViewModel copies its fields from an EntryCategories item.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Internal;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Scheduling;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    public class DxCategoryComboBox : ComboBoxEdit
    {
        /// <summary>
        /// Must be set before a template is applied, because OnTemplateChanged dereferences it.
        /// </summary>
        public CategoryViewViewModel CategoryViewViewModel { get; set; }
        // the part of the template that shows the chosen category
        private ContentControl OuterSettings => (ContentControl)GetTemplateChild(nameof(OuterSettings));
        protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
        {
            base.OnTemplateChanged(oldTemplate, newTemplate);
            // The new template must contain a part named OuterSettings and a "SelectedCategory"
            // resource must be reachable; otherwise these lines throw.
            if (newTemplate is not null)
            {
                DataContext = CategoryViewViewModel;

                OuterSettings.Content = CategoryViewViewModel.CheckedCategory;
                OuterSettings.ContentTemplate = (DataTemplate)FindResource("SelectedCategory");
            }
        }

        protected override void OnPopupOpened()
        {
            // Keeps the parent's IsPopupOpened in step with the popup, here and in OnPopupClosed.
            CategoryViewViewModel.IsPopupOpened = true;
            base.OnPopupOpened();

        }
        protected override void OnPopupClosed()
        {
            CategoryViewViewModel.IsPopupOpened = false;
            base.OnPopupClosed();
        }
    }
    public class CategoryCommandEntryViewModel : ViewModelBase
    {
        /// <summary>
        /// Set from outside after construction; it must be set before Command runs, since both
        /// branches call into it.
        /// </summary>
        internal CategoryViewViewModel Parent;

        public CategoryCommandEntryViewModel(string Bezeichnung, CategoryCommandTypes EntryTyp)
        {
            // The entry type is captured by the lambda; types other than DeselectAll and Window
            // make the command do nothing.
            Command = new(Parameter =>
            {
                switch (EntryTyp)
                {
                    case CategoryCommandTypes.DeselectAll:
                        Parent.ClearSelectedCategories();
                        break;
                    case CategoryCommandTypes.Window:
                        Parent.ShowCategoryDialog();
                        break;
                }
            });
            this.Bezeichnung = Bezeichnung;
            this.EntryTyp = EntryTyp;
        }
        public string Bezeichnung { get; set; }
        public CategoryCommandTypes EntryTyp { get; set; }
        public RelayCommand Command { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class CategoryDisplayViewModel
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        internal EntryCategories OriginalItem;
        public CategoryDisplayViewModel() { }
        public CategoryDisplayViewModel(EntryCategories item)
        {
            OriginalItem = item;
            ID = item.ID;
            Bezeichnung = item.Bezeichnung;
            Beschreibung = item.Beschreibung;
            Color = item.Farbe;
        }

        public int ID { get; set; }

        /// <summary>Alias for ID.</summary>
        public int CategoryID => this.ID;
        /// <summary>ID enclosed in commas.</summary>
        public string IDString => $",{this.ID},";

        /// <summary>
        /// Width and SourceObject are not filled by the item constructor. In single mode,
        /// SourceObject must hold an AppointmentLabelItem, because the selection setter casts it.
        /// </summary>
        public double Width { get; set; }
        public string Color { get; set; }
        public string Bezeichnung { get; set; }
        public string Beschreibung { get; set; }
        public object SourceObject { get; set; }
    }

    public class CategoryEntryViewModel : ViewModelBase
    {
        public CategoryViewViewModel Parent { get; set; }
        public CategoryDisplayViewModel Category { get; set; }
        public bool IsSelected
        {
            get
            {
                // Single mode compares the checked label's Id, cast to int, with this ID. Multi
                // mode looks for a link with the same CategoryID, and a null list counts as not
                // selected.
                if (Parent.SelectionMode == CategorySelectionModes.Single) 
                    return Parent.CheckedCategory is not null && (int)Parent.CheckedCategory.Id == Category.ID;
                else
                    return Parent.CheckedCategories?.Any(x => x.CategoryID == this.Category.ID) == true;
            }
            set {
                // The selection changes only when the value differs, but the change notification
                // is raised either way.
                if (value != IsSelected)
                {
                    if (Parent.SelectionMode== CategorySelectionModes.Single)
                    {
                        if (value)
                        {
                            // Deselecting in single mode falls back to the category with ID 0;
                            // Single throws if there is none or more than one.
                            Parent.CheckedCategory = (AppointmentLabelItem)Category.SourceObject;
                        }
                        else
                            Parent.CheckedCategory = (AppointmentLabelItem)Parent.Categories.Single(x => x.ID == 0).SourceObject;
                        Parent.UpdateSelection();
                    }
                    else
                    {
                        // Multi mode adds a link that carries only the CategoryID. Removal uses
                        // Single, so two links with the same ID throw.
                        if (value)
                            Parent.CheckedCategories.Add(new EntryBaseCategoryLinks() { CategoryID = this.Category.ID });
                        else
                            Parent.CheckedCategories.Remove(Parent.CheckedCategories.Single(x => x.CategoryID == this.Category.ID));
                    }

                }
                Changed(nameof(IsSelected));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class CategorySeperatorEntryViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
    }
}
