/*
 * Holds a category being edited together with the categories offered alongside it. Both come from
 * the constructor and live in the base class's property store through GetValue and SetValue.
 * Change tracking of the base class is switched off by returning false.
 */
using System.Collections.Generic;
using Raldero.Components.UI;

namespace Priletra.life.Content.Orga {
    public class TextbausteinCategoryEditViewModel : ViewModelBase {
        protected override bool ChangeTrackingEnabled {
            get { return false; }
        }

        public TextbausteinCategoryEditViewModel(TextbausteinCategoryViewModel Category, IEnumerable<TextbausteinCategoryViewModel> Categories) {
            this.Category = Category;
            this.Categories = Categories;
        }

        public TextbausteinCategoryViewModel Category {
            get { return GetValue<TextbausteinCategoryViewModel>(); }
            set { SetValue<TextbausteinCategoryViewModel>(value); }
        }

        public IEnumerable<TextbausteinCategoryViewModel> Categories {
            get { return GetValue<IEnumerable<TextbausteinCategoryViewModel>>(); }
            set { SetValue<IEnumerable<TextbausteinCategoryViewModel>>(value); }
        }
    }
}
