/*
 * Holds the parameters for a resource-assignment view; only the page mode is fixed at
 * construction, and all other values are optional and settable.
 */
using Priletra.life.Content.Orga.Ressourcen.ViewModels;

namespace Priletra.life.Content.Orga.Ressourcen.Models;

public class AssignmentsViewParameter(Raldero.Types.Enums.ResourceAssignmentPageMode pageMode)
{
    public Raldero.Types.Enums.ResourceAssignmentPageMode Mode { get; } = pageMode;
    public ResourceTypeViewModel? ResourceType { get; set; }

    public int[]? ResourceIds { get; set; }
    public ResourceViewModel[]? Resources { get; set; }

    public int? ContractId { get; set; }
    public int? PersonId { get; set; }
}
