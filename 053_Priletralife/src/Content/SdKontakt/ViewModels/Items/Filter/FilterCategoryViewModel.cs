/*
 * One checkable category row for the filter dialog. The constructor looks up the first
 * registration with the category's ID among the given registrations, and the row starts ticked if
 * one exists. When the tick changes, a missing registration is created first for the Kontakt type,
 * and then the owner's callback receives the row. The registration is kept after unticking, so
 * ticking again hands the same object back to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items.Filter
{
    public class FilterCategoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null while the category has no registration and the row has never been ticked, or
        /// when RegType is not Kontakt.
        /// </summary>
        public IFilterRegViewModel Reg;
        private readonly FilterRegType RegType;
        private readonly FilterCategoriesBase Category;
        private readonly Action<FilterCategoryViewModel> OnIsCheckedChangedEvent;


        public FilterCategoryViewModel(
          FilterCategoriesBase category,
          IEnumerable<IFilterRegViewModel> filterRegs,
          bool isVisible,
          FilterRegType regType,
          Action<FilterCategoryViewModel> onIsCheckedChanged)
        {
            Visibility = isVisible.ToVisibility();
            RegType = regType;
            Category = category;
            OnIsCheckedChangedEvent = onIsCheckedChanged;
            Bezeichnung = Category.Bezeichnung;
            // Only the first matching registration is used; any later duplicates for the same
            // category are ignored.
            Reg = filterRegs.FirstOrDefault(x => x.KategorieID == Category.ID);
            IsChecked = Reg != null;
        }

        public Visibility Visibility
        {
            get
            {
                return GetValue<Visibility>(nameof(Visibility));
            }

            private set
            {
                SetValue(value, nameof(Visibility));
            }
        }

        public bool IsChecked
        {
            get
            {
                return GetValue<bool>(nameof(IsChecked));
            }

            set
            {
                SetValue(value, OnIsCheckedChanged, nameof(IsChecked));
            }
        }

        public string Bezeichnung
        {
            get
            {
                return GetValue<string>(nameof(Bezeichnung));
            }

            private set
            {
                SetValue(value, nameof(Bezeichnung));
            }
        }

        private void OnIsCheckedChanged(bool a)
        {
            // The new registration has ID 0, which the owner treats as unsaved. For any other
            // RegType, Reg stays as it was.
            Reg ??= RegType switch
            {
                FilterRegType.Kontakt => new KontakteFilterRegViewModel() { KategorieID = Category.ID },
                _ => Reg,
            };
            OnIsCheckedChangedEvent(this);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
