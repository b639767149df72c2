/*
 * Carries the navigation parameters for an address view: the owning page view model, a view
 * permission id, the SetHa and SetKa permission ids, and the owner type and id. All of them are
 * fixed by the constructor and read-only afterwards.
 */
using Priletra.life.Managers.Permissions;

namespace Priletra.life.Content.ViewModels;

public struct AdressenViewParams
{
    public AdressenViewParams(PermissionHamburgerMenuViewModelBase pageVm, string viewPermId, string setHaPermId, string setKaPermId, AdressenOwnerType ownerType, int ownerId)
    {
        PageViewModel = pageVm;
        ViewPermissionId = viewPermId;
        SetHaPermissionId = setHaPermId;
        SetKaPermissionId = setKaPermId;
        OwnerType = ownerType;
        OwnerId = ownerId;
    }

    public int OwnerId { get; }
    public AdressenOwnerType OwnerType { get; }
    public string ViewPermissionId { get; }
    public string SetHaPermissionId { get; }
    public string SetKaPermissionId { get; }
    public PermissionHamburgerMenuViewModelBase PageViewModel { get; }
}
