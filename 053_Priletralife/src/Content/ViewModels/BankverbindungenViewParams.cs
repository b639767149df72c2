/*
 * Holds the navigation parameters for the bank-details view: the page view model, the view
 * permission id, whether the owner is a person or a company, and the owner id. The owner id is
 * stored either as a fixed value or as a callback, and each constructor fills only one of the two.
 */
using Priletra.life.Content.SdKontakt;
using Priletra.life.Managers.Permissions;
using System;

namespace Priletra.life.Content.ViewModels;

public struct BankverbindungenViewParams
{
    private readonly string viewPermId;
    private readonly PermissionHamburgerMenuViewModelBase pageVm;
    private readonly BankverbindungOwnerType ownerType;
    private readonly int? OwnerId;
    private readonly Func<int> GetOwnerIdFunc;

    public BankverbindungenViewParams(
        PermissionHamburgerMenuViewModelBase pageVm, 
        string viewPermId,  
        int ownerId,
        BankverbindungOwnerType ownerType)
    {
        this.viewPermId = viewPermId;
        this.pageVm = pageVm;
        OwnerId = ownerId;
        this.ownerType = ownerType;
    }

    public BankverbindungenViewParams(
        PermissionHamburgerMenuViewModelBase pageVm,
        string viewPermId,
        Func<int> getOwnerIdFunc,
        BankverbindungOwnerType ownerType)
    {
        this.viewPermId = viewPermId;
        this.pageVm = pageVm;
        this.ownerType = ownerType;
        GetOwnerIdFunc = getOwnerIdFunc;
    }

    public readonly string ViewPermissionId => viewPermId;
    public readonly PermissionHamburgerMenuViewModelBase PageViewModel => pageVm;
    public readonly BankverbindungOwnerType OwnerType => ownerType;

    /// <summary>
    /// Returns the fixed id if one was stored. Otherwise the callback is invoked anew on every
    /// call, which both loading and saving rely on.
    /// </summary>
    public int GetOwnerId() => OwnerId ?? GetOwnerIdFunc();
}
