/*
 * Hosts the working-hours view. On load it reads its navigation parameter as an
 * ArbeitszeitenViewParams and builds an ArbeitszeitenEditViewModel for the owner. It hands that
 * edit model OnCheckPermissionRequested, so the edit model's actions go through this page's
 * write-permission check. SaveDataRequested always returns false, so this page reports nothing to
 * save.
 */
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Content.Views;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.ViewModels;

public class ArbeitszeitenViewModel : CollectionNavViewModelBase
{
    /// <summary>
    /// Set in LoadData and read by OnCheckPermissionRequested, so the permission callback only
    /// works after loading has run.
    /// </summary>
    private ArbeitszeitenViewParams ReceivedParameters { get; set; }

    public ArbeitszeitenViewModel()
    {

    }

    public ArbeitszeitenEditViewModel ArbeitszeitenEditViewModel
    {
        get => GetValue<ArbeitszeitenEditViewModel>(nameof(ArbeitszeitenEditViewModel));
        set => SetValue(value, nameof(ArbeitszeitenEditViewModel));
    }

    public ObservableCollection<ArbeitszeitViewModel> Arbeitszeiten
    {
        get => GetValue<ObservableCollection<ArbeitszeitViewModel>>(nameof(Arbeitszeiten));
        set => SetValue(value, nameof(Arbeitszeiten));
    }
    
    public List<int> DeletedIds
    {
        get => GetValue<List<int>>(nameof(DeletedIds));
        set => SetValue(value, nameof(DeletedIds));
    }
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Arbeitszeiten werden abgerufen...");

        // The unboxing cast throws if NavigationParameter is null or is not an
        // ArbeitszeitenViewParams.
        ReceivedParameters = (ArbeitszeitenViewParams)NavigationParameter;

        // GetOwnerId is called once here. With callback-based parameters, the edit model therefore
        // receives the owner id as it was at load time.
        ArbeitszeitenEditViewModel = new ArbeitszeitenEditViewModel(ReceivedParameters.OwnerType, ReceivedParameters.GetOwnerId(), OnCheckPermissionRequested);

        ClearBusy();
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    public void OnCheckPermissionRequested(
        Action continueExecution,
        Action continueNoPermissionExecution = null, bool suppressMsg = false)
    {
        // Without write rights on ArbeitszeitenView the call throws, unless suppressMsg is true.
        // In that case it falls through and ProtectView makes the decision.
        if (!ReceivedParameters.PageViewModel.CanWriteViewData(typeof(ArbeitszeitenView)) && !suppressMsg)
        {
            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung, um diese Aktion auszuführen.");
        }

        // Demands write access for the view permission id. Both continuations and suppressMsg are
        // passed on to ProtectView unchanged.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ReceivedParameters.ViewPermissionId,
            ReceivedParameters.PageViewModel, continueExecution, continueNoPermissionExecution, suppressMsg);
    }
}
