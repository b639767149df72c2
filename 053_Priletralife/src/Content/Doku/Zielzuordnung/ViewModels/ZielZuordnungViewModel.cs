/*
 * A selectable row wrapping one ParentDataViewModel, backed by a ZielZuordnungModel that holds the
 * committed selection. Only IsSelected is change-tracked, because Data and Children are excluded.
 * ReadValues and WriteValues move the selection between model and row. Changing a row's selection
 * while several rows are selected in the owning list copies the new value to those rows.
 * CreateEntryLinkModel turns the row's data into an EntryLinkData.
 */
using System;
using System.Collections.Generic;
using Raldero.Components.BaseClasses;
using Priletra.life.Content.Doku.Zielzuordnung;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.data.TypedViewClasses;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
    public class ZielZuordnungViewModel : SingleDataItemViewModel<ZielZuordnungModel>
    {
        private ZielZuordnungEditViewModel Parent;

        public ZielZuordnungViewModel(ZielZuordnungEditViewModel parent, ParentDataViewModel data, ZielZuordnungModel originalItem) : base(originalItem)
        {
            Parent = parent;
            Data = data;
            // The tracker is reset after Data is set, so a freshly built row reports no changes.
            ResetChangeTracker();
        }

        public bool IsSelected
        {
            get => GetValue<bool>();
            set => SetValue(value, OnIsSelectedChanged);
        }

        private void OnIsSelectedChanged()
        {
            MultiSelect();
        }

        [ChangeTrackerExclude]
        public ParentDataViewModel Data
        {
            get => GetValue<ParentDataViewModel>();
            set => SetValue(value);
        }
        [ChangeTrackerExclude]
        public ZielZuordnungViewModel[] Children
        {
            get => GetValue<ZielZuordnungViewModel[]>();
            set => SetValue(value);
        }

        public bool HasLink;

        /// <summary>
        /// Example: with rows A, B and C selected in the list, checking A sets B and C to checked
        /// as well. With fewer than two selected rows, or no owner, nothing is copied.
        /// </summary>
        private void MultiSelect()
        {
            if (Parent == null)
            {
                return;
            }

            // Copied to a list, so removing this row does not alter the owner's selection.
            var multiSelectedItems = Parent.SelectedItems.ToList();
            if (multiSelectedItems.Count < 2)
            {
                return;
            }

            if (multiSelectedItems.Contains(this))
            {
                multiSelectedItems.Remove(this);
            }

            foreach (var item in multiSelectedItems)
            {
                item.IsSelected = IsSelected;
            }
        }

        protected override bool ChangeTrackingEnabled => true;

        public override void ReadValues(ZielZuordnungModel item)
        {
            // The tracker is reset after loading, so the model's value becomes the baseline for
            // HasChanges and for restoring.
            SetValue(item.IsSelected, nameof(IsSelected));

            ResetChangeTracker();
        }

        public override void WriteValues(ZielZuordnungModel item)
        {
            // The model is written only when the value actually differs.
            if (!Equals(IsSelected, item.IsSelected))
            {
                item.IsSelected = IsSelected;
            }
        }

        /// <summary>
        /// Both Id and ParentEntryId take the data's id. The specific type is derived from Modus,
        /// and any mode other than the three known ones throws.
        /// </summary>
        public EntryLinkData CreateEntryLinkModel()
        {
            var result = new EntryLinkData
            {
                Id = Data.Id,
                Bezeichnung = Data.Bezeichnung,
                Details = Data.Details,
                Von = Data.Zeitraum.Von,
                Bis = Data.Zeitraum.Bis,
                ParentEntryId = Data.Id,
                ParentEntryType = Data.EntryType,
                TeilnahmeverlaufId = Data.TeilnahmeverlaufId,
                SpecificParentEntryType = Data.Modus switch
                {
                    DokuModus.Planung => SpecificEntryType.MP,
                    DokuModus.Plan => SpecificEntryType.LuvPlan,
                    DokuModus.Feinziel => SpecificEntryType.Feinziel,
                    _ => throw new ArgumentOutOfRangeException()
                }
            };

            return result;
        }
    }
}
