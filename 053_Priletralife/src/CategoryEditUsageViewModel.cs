/*
 * One usage checkbox for the selected category. IsChecked tests and changes a single
 * CategoryNutzung flag on the parent's SelectedItem, and Caption shows the enum value's
 * description.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;

using Priletra.life.Enumerations;

namespace Priletra.life
{
    public class CategoryEditUsageViewModel : ViewModelBase
    {
        private readonly CategoryEditPageViewModel Parent;

        public CategoryEditUsageViewModel(CategoryNutzung Nutzung, CategoryEditPageViewModel Parent)
        {
            this.Nutzung = Nutzung;
            this.Parent = Parent;
        }

        public bool IsChecked
        {
            get
            {
                // With no selection, every box reads unchecked and writes are ignored. Example: if
                // the entry holds flags A|B, the box for A reads true, and unchecking it XORs A
                // away, leaving B.
                return Parent.SelectedItem != null && Parent.SelectedItem.Nutzung.HasFlag(Nutzung);
            }
            set
            {
                if (Parent.SelectedItem != null)
                {
                    if (value)
                    {
                        Parent.SelectedItem.Nutzung |= Nutzung;
                    }
                    else
                    {
                        Parent.SelectedItem.Nutzung ^= Nutzung;
                    }
                    Changed(nameof(IsChecked));
                }
            }
        }

        internal CategoryNutzung Nutzung { get; set; }

        public string Caption
        {
            get
            {
                return Nutzung.GetEnumDescription(true);
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
