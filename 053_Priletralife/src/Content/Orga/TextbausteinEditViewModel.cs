/*
 * Holds a Textbaustein being edited and the categories available to it. FillSelectedCategories
 * rebuilds its selected categories from the registrations stored on the entity.
 */
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;

namespace Priletra.life.Content.Orga {
    public class TextbausteinEditViewModel : ViewModelBase {
        protected override bool ChangeTrackingEnabled {
            get { return false; }
        }

        public TextbausteinEditViewModel(TextbausteinViewModel Textbaustein, IEnumerable<TextbausteinCategoryViewModel> Categories) {
            this.Textbaustein = Textbaustein;
            this.Categories = Categories;
        }

        internal void FillSelectedCategories() {
            Textbaustein.Categories.Clear();
            foreach (var item in Textbaustein.OriginalItem.TextbausteinfilterReg) {
                // Each registration whose TextbausteinfilterID matches an available category adds
                // that category; unknown IDs are skipped, repeated registrations add it twice, and
                // Single throws if two categories share an ID. Example: registrations 3 and 7 with
                // categories 3 and 5 select only 3.
                if (Categories.Any(x => x.ID == item.TextbausteinfilterID)) {
                    Textbaustein.Categories.Add(Categories.Single(x => x.ID == item.TextbausteinfilterID));
                }
            }
        }

        public TextbausteinViewModel Textbaustein {
            get { return GetValue<TextbausteinViewModel>(); }
            set { SetValue<TextbausteinViewModel>(value); }
        }

        public IEnumerable<TextbausteinCategoryViewModel> Categories {
            get { return GetValue<IEnumerable<TextbausteinCategoryViewModel>>(); }
            set { SetValue<IEnumerable<TextbausteinCategoryViewModel>>(value); }
        }
    }
}
