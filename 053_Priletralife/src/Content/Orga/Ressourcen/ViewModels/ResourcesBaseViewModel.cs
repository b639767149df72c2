/*
 * Shared base for the resource lists of one internal resource type. LoadData fetches the resource
 * types for InternalResourceType and fills Items. It then reselects the type picked before the
 * reload, falling back to the first type. Each selection change remembers the last non-null
 * selection and loads that type's resources, which the derived class turns into view models
 * through CreateResourceViewModel. A null selection empties the resource list instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.emaw.Core;
using Priletra.life.Content.Orga.Ressourcen.Managers;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Themes;
using Priletra.connect.core;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Basis.UI;
using Raldero.Types.Enums;
using System.Threading.Tasks;
using Raldero.Infrastructure.BaseClasses;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public abstract class ResourcesBaseViewModel : ListDataItemsViewModel<ResourceTypeViewModel>
    {
        public ResourcesBaseViewModel(ResourcesPageViewModel parentViewModel)
        {
            ParentViewModel = parentViewModel;
        }

        public ResourcesPageViewModel ParentViewModel { get; }

        /// <summary>
        /// Passed to LoadResourceTypesAsync, so it decides which resource types the list shows.
        /// </summary>
        public abstract InternalResourceType InternalResourceType { get; }
        /// <summary>
        /// Inserted into the busy message shown while a type's resources are being fetched.
        /// </summary>
        public abstract string SingularInternalTypeName { get; }
        public abstract string PluralInternalTypeName { get; }
    }

    public abstract class ResourcesBaseViewModel<ResourceType> : ResourcesBaseViewModel
        where ResourceType : ResourceViewModel
    {
        public ResourcesBaseViewModel(ResourcesPageViewModel parentViewModel) : base(parentViewModel)
        {
        }

        public ObservableCollection<ResourceType> Resources
        {
            get { return GetValue<ObservableCollection<ResourceType>>("Resources"); }
            set { SetValue(value, "Resources"); }
        }

        public ResourceType SelectedResource
        {
            get { return GetValue<ResourceType>("SelectedResource"); }
            set { SetValue(value, "SelectedResource"); }
        }

        public override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // A null selection does not overwrite the remembered item, so the previous choice
            // survives a reload that briefly clears the selection.
            if (SelectedItem != null)
                lastSelectedItem = SelectedItem;
            // Also called with null, which clears the resource list.
            StartLoadResources(SelectedItem);
        }

        private void StartLoadResources(ResourceTypeViewModel resourceType)
        {
            SetBusy($"{SingularInternalTypeName} werden abgerufen...");
            LoadResourcesAsnyc(resourceType);
            ClearBusy();
        }

        private async void LoadResourcesAsnyc(ResourceTypeViewModel resourceType)
        {
            if (resourceType != null)
            {
                var entries = await ResourceManager.Instance.LoadResourcesAsync(resourceType.Id);
                // Replaces the whole collection through SetValue, so bindings receive a new
                // instance instead of item-by-item changes.
                this.Resources = new ObservableCollection<ResourceType>(entries.Select(x => CreateResourceViewModel(resourceType, x)));
            }
            else
            {
                ClearResources();
            }
        }

        private void ClearResources()
        {
            // Empties the existing collection in place. The null check covers a list that was
            // never loaded.
            Resources?.Clear();
        }

        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Ressourcen werden abgerufen...");
            var ressourcenartenDbItems = await LoadDataAsync(data);
            // Each type is wrapped in ResourceTypeViewModel<ResourceType>, so the new Items are
            // new instances after every reload.
            Items = new ObservableCollection<ResourceTypeViewModel>(ressourcenartenDbItems.Select(x => new ResourceTypeViewModel<ResourceType>(x)));
            EvaluateSelectedItem();
            ClearBusy();
        }

        /// <summary>
        /// Matches by Id because a reload produces new view model instances; comparing references
        /// would never find the old selection.
        /// </summary>
        private void EvaluateSelectedItem()
        {
            if (lastSelectedItem != null)
            {
                // Example: if the remembered type had Id 5 and the new list still contains Id 5,
                // that entry is selected. If Id 5 is gone, the first type is selected, or null
                // when the list is empty.
                var remembered = Items.FirstOrDefault(x => Equals(x.Id, lastSelectedItem.Id));
                if (remembered != null)
                {
                    SelectedItem = remembered;
                    return;
                }
            }

            SelectedItem = Items.FirstOrDefault();
        }

        abstract internal ResourceType CreateResourceViewModel(ResourceTypeViewModel resourceType, Priletra.life.data.EntityClasses.Ressourcen dbEntry);

        /// <summary>
        /// Holds the last non-null selection across reloads of Items.
        /// </summary>
        private ResourceTypeViewModel lastSelectedItem;

        private async Task<Ressourcenarten[]> LoadDataAsync(LoadEventMessage data)
        {
            return await ResourceManager.Instance.LoadResourceTypesAsync(InternalResourceType);
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
    }
}
