/*
 * Offers every resource type visible to the current client and selects the first one. Through the
 * base class, that selection loads the type's resources and assignments. LoadDataAsync filters by
 * client and skips deleted types, projecting each row into a ResourceTypeViewModel.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public class ResourceTypeAssignmentViewModel : AssignmentBaseViewModel
{
    public ResourceTypeAssignmentViewModel(IList<ResourceStateModel> resourceStates, AssignmentsViewParameter parameter) : base(resourceStates, parameter)
    {
    }

    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Zuweisungen werden abgerufen...");
        ResourceTypes = await LoadDataAsync(data);
        // An empty list gives null here, which makes the base class clear Resources and
        // Assignments instead of loading.
        SelectedResourceType = ResourceTypes.FirstOrDefault();
        ClearBusy();
    }

    private async Task<List<ResourceTypeViewModel>> LoadDataAsync(LoadEventMessage data)
    {
        await using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync)))
        {
            var ClientId = IdentityManager.ClientId;
            var model = await db.Ressourcenarten.AsNoTracking()
                .Where(x => (!x.MandantID.HasValue || x.MandantID == ClientId) && !x.TechDaten.Geloescht)
                .ToArrayAsync();
            // Rows are materialized first, so the view model constructor runs in memory rather
            // than in the query.
            return model.Select(x => new ResourceTypeViewModel(x)).ToList();
        }
    }

    /// <summary>
    /// Loads resources and assignments like the base class but leaves SelectedResource unchanged.
    /// </summary>
    private async void LoadResourcesAsync(ResourceTypeViewModel ResourceType)
    {
        var result = await ResourceManager.Instance.LoadAssignmentsAsync(ResourceType);
        Resources = result.Resources;

        Assignments = result.Assignments;
    }
}
