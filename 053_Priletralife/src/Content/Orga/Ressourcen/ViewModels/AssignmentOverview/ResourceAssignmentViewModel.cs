/*
 * Shows the assignments for the single resource type named in Parameter. LoadData reads that type
 * from the database by id and assigns it to SelectedResourceType. The base class then starts
 * loading that type's resources and assignments.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public class ResourceAssignmentViewModel : AssignmentBaseViewModel
{
    public ResourceAssignmentViewModel(IList<ResourceStateModel> resourceStates, AssignmentsViewParameter parameter) : base(resourceStates, parameter)
    {
    }

    public override async void LoadData(LoadEventMessage data)
    {
        // Parameter.ResourceType must be set before the first load; without it the load stops
        // here.
        if (Parameter.ResourceType == null)
            throw new ArgumentException("ResourceType missing!");

        SetBusy("Zuweisungen werden abgerufen...");
        SelectedResourceType = await LoadResourceTypeAsync(Parameter.ResourceType.Id);
        ClearBusy();
    }

    private async Task<ResourceTypeViewModel> LoadResourceTypeAsync(int resourceTypeId)
    {
        await using (var db = ConnectionManager.NewDataContext(nameof(LoadResourceTypeAsync)))
        {
            // SingleAsync throws if no row, or more than one row, has this id; AsNoTracking is
            // used because the entity is only read into a view model.
            var resourceType = await db.Ressourcenarten.AsNoTracking().SingleAsync(x => x.ID == resourceTypeId);
            return new ResourceTypeViewModel(resourceType);
        }
    }
}
