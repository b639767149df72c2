/*
 * Holds the navigation parameters for the working-hours view: the page view model, the view
 * permission id, the owner type, and an owner id. The owner id is given either as a fixed number
 * or as a callback. Each constructor sets only one of the two owner-id fields and leaves the other
 * at its default.
 */
using Priletra.life.Content.SdKontakt;
using Priletra.life.Managers.Permissions;
using System;

namespace Priletra.life.Content.ViewModels;


public struct ArbeitszeitenViewParams
{
    private readonly string viewPermId;
    private readonly PermissionHamburgerMenuViewModelBase pageVm;
    private readonly ArbeitszeitenOwnerType ownerType;
    private readonly int? OwnerId;
    private readonly Func<int> GetOwnerIdFunc;

    public ArbeitszeitenViewParams(
        PermissionHamburgerMenuViewModelBase pageVm, 
        string viewPermId,  
        int ownerId,
        ArbeitszeitenOwnerType ownerType)
    {
        this.viewPermId = viewPermId;
        this.pageVm = pageVm;
        OwnerId = ownerId;
        this.ownerType = ownerType;
    }

    public ArbeitszeitenViewParams(
        PermissionHamburgerMenuViewModelBase pageVm,
        string viewPermId,
        Func<int> getOwnerIdFunc,
        ArbeitszeitenOwnerType ownerType)
    {
        this.viewPermId = viewPermId;
        this.pageVm = pageVm;
        this.ownerType = ownerType;
        GetOwnerIdFunc = getOwnerIdFunc;
    }

    public readonly string ViewPermissionId => viewPermId;
    public readonly PermissionHamburgerMenuViewModelBase PageViewModel => pageVm;
    public readonly ArbeitszeitenOwnerType OwnerType => ownerType;

    /// <summary>
    /// A fixed id is returned whenever it is present. Otherwise the callback runs on every call, so
    /// the result can differ between calls.
    /// </summary>
    public int GetOwnerId() => OwnerId ?? GetOwnerIdFunc();
}
