/*
 * Carries the parameters for a relationships view: a view permission id, a permission id for
 * editing the relationship type, and the owner type and id, all set once in the constructor.
 */
using Raldero.Components.UI;
using Priletra.life.Content.SdKontakt;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Raldero.Infrastructure.Messages;
using Priletra.life.Managers;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Extensions.ValueTypes;

namespace Priletra.life.Content.ViewModels;

public struct BeziehungenViewParams
{
    /// <summary>
    /// The order of arguments differs from the order of the properties: the owner type comes before
    /// the owner id.
    /// </summary>
    public BeziehungenViewParams(string viewPermId, string editArtPermId, BeziehungOwnerType ownerType, int ownerId)
    {
        ViewPermissionId = viewPermId;
        EditArtPermissionId = editArtPermId;
        OwnerId = ownerId;
        OwnerType = ownerType;
    }

    public string ViewPermissionId { get; }
    public string EditArtPermissionId { get; }
    public int OwnerId { get; }
    public BeziehungOwnerType OwnerType { get; }
}
