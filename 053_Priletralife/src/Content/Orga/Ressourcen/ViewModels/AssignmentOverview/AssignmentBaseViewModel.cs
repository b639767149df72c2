/*
 * Base view model for an assignment overview, where choosing a resource type loads that type's
 * resources and assignments. Subclasses implement LoadData and fill SelectedResourceType. The
 * setter callback for SelectedResourceType calls LoadResourcesAssignmentsAsync, which asks
 * ResourceManager.Instance for the data. It then sets Resources, picks SelectedResource, and sets
 * Assignments last. Setting SelectedResource in turn replaces SelectedResources. Setting the type
 * to null clears both lists instead of loading.
 */
using Raldero.Components.UI;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Ressourcen;
using Priletra.life.Infrastructure.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public abstract class AssignmentBaseViewModel : ViewModelBase, ILoadDataAware
{
    /// <summary>
    /// Supplies the preset ResourceIds used when picking the initial resource; subclasses also read
    /// ResourceType from it.
    /// </summary>
    internal AssignmentsViewParameter Parameter;

    public abstract void LoadData(LoadEventMessage data);

    public AssignmentBaseViewModel(IList<ResourceStateModel> resourceStates, AssignmentsViewParameter parameter)
    {
        ResourceStates = resourceStates;

        Parameter = parameter;
    }

    public IList<ResourceStateModel> ResourceStates
    {
        get { return GetValue<IList<ResourceStateModel>>(); }
        set { SetValue(value); }
    }

    public IList<ResourceTypeViewModel> ResourceTypes
    {
        get { return GetValue<IList<ResourceTypeViewModel>>(); }
        set { SetValue(value); }
    }

    public ResourceTypeViewModel SelectedResourceType
    {
        get { return GetValue<ResourceTypeViewModel>(); }
        set { SetValue(value, OnSelectedResourceTypeChanged); }
    }

    private void OnSelectedResourceTypeChanged()
    {
        // LoadResourcesAssignmentsAsync is async void, so this call returns before Resources and
        // Assignments are filled.
        if (SelectedResourceType != null)
            LoadResourcesAssignmentsAsync(SelectedResourceType);
        else
        {
            Resources = null;
            Assignments = null;
        }
    }

    public IList<ResourceViewModel> Resources
    {
        get { return GetValue<IList<ResourceViewModel>>(); }
        set { SetValue(value); }
    }

    public ResourceViewModel SelectedResource
    {
        get { return GetValue<ResourceViewModel>(); }
        set { SetValue(value, () =>
        {
            // Keeps the multi-selection in step with the single selection; a null SelectedResource
            // yields an array holding one null entry.
            SelectedResources = new[] { SelectedResource };
        }); }
    }

    public IList<ResourceViewModel> SelectedResources
    {
        get { return GetValue<IList<ResourceViewModel>>(); }
        set { SetValue(value); }
    }

    public AssignmentViewModel[] Assignments
    {
        get { return GetValue<AssignmentViewModel[]>(); }
        set { SetValue(value); }
    }

    public AssignmentViewModel SelectedAssigement
    {
        get { return GetValue<AssignmentViewModel>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Accepts every load request unless a subclass overrides it.
    /// </summary>
    public virtual bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public bool IsLoaded { get; set; }

    #region Methode

    private async void LoadResourcesAssignmentsAsync(ResourceTypeViewModel ResourceType)
    {
        // Example: with ResourceIds {7, 3} and loaded resources with ids 3 and 7, resource 7 is
        // selected; if 7 is not loaded, resource 3, the first in the list, is selected instead.
        var result = await ResourceManager.Instance.LoadAssignmentsAsync(ResourceType);
        Resources = result.Resources;

        // With preset resource ids, the resource matching the first id is chosen if loaded;
        // otherwise the first resource is chosen, or none on an empty list.
        if (Parameter.ResourceIds?.Any() ?? false)
            SelectedResource = Resources.FirstOrDefault(x => x.Id == Parameter.ResourceIds.First()) ?? Resources.FirstOrDefault();
        else
            SelectedResource = Resources.FirstOrDefault();

        // Set after the resource selection, so the assignments appear only once a resource has
        // been chosen.
        Assignments = result.Assignments;
    }

    #endregion

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
