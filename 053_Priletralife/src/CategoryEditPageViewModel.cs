/*
 * Holds the state shared by the category page and its edit dialog: the loaded entries, the
 * selection and one usage checkbox model for each CategoryNutzung value except None. Each usage
 * model reads SelectedItem through a back reference. So RefreshUsages has to be called whenever
 * SelectedItem, or its Nutzung, is changed outside a checkbox.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Cryptography;

using Raldero.Components.UI;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class CategoryEditPageViewModel : ViewModelBase
    {
        public ObservableCollection<CategoryEditEntryViewModel> Markierungen { get; private set; } = new ObservableCollection<CategoryEditEntryViewModel>();

        public ObservableCollection<CategoryEditEntryViewModel> SelectedItems { get; private set; } = new ObservableCollection<CategoryEditEntryViewModel>();

        public ObservableCollection<CategoryEditUsageViewModel> Usages { get; private set; } = new ObservableCollection<CategoryEditUsageViewModel>();

        public CategoryEditPageViewModel()
        {
            // Enum.GetValues returns the values sorted by numeric value, which fixes the order of
            // the checkboxes.
            foreach (CategoryNutzung value in Enum.GetValues(typeof(CategoryNutzung)))
            {
                if (value != CategoryNutzung.None)
                {
                    Usages.Add(new CategoryEditUsageViewModel(value, this));
                }
            }
        }

        private CategoryEditEntryViewModel _SelectedItem;
        public CategoryEditEntryViewModel SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                Changed("SelectedItem");
            }
        }

        internal void RefreshUsages()
        {
            foreach (var usage in Usages)
            {
                usage.Changed(nameof(usage.IsChecked));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
