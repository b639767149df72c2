/*
 * Hosts a hamburger menu of sub-views for one person's additional information, and all but the
 * bank-account item get the same InformationViewModel as their navigation parameter. The
 * constructor builds the menu, then queues selection of the first visible item on the dispatcher.
 * LoadData reads the person and participant records and refills the shared info object. It also
 * removes or reinserts the participant-dependent menu items, and on a manual selection it forwards
 * the load to the current sub-view model. Save checks and saves are passed to whichever sub-view
 * model is current, and SaveData then calls SaveDataEnded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Personen.WeitereInfos.Views;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Personen.WeitereInfos.ViewModels;

public class SdWeitereInfosPageViewModel : PermissionHamburgerMenuViewModelBase
{
    public const string ViewPermissionId = "849085A2-CE06-47FC-9378-501E049B3889";
    public const string ClassicPageName = "TeilnehmerWeitereInfosPage";
    
    /// <summary>
    /// The same item instances are kept here so LoadData can remove them and later insert them
    /// again, and so Contains checks by reference still match.
    /// </summary>
    private IHamburgerMenuItem[] TnDependendViews;

    /// <summary>
    /// LoadData replaces this object's properties, never the object itself, so every menu item that
    /// got it as its parameter sees the new data.
    /// </summary>
    private InformationViewModel InfoData = new();
    private Type[] TnDependendViewTypes = [typeof(UnterbringungView), typeof(UnterbringungView), typeof(ZuständigkeitenView)];

    public SdWeitereInfosPageViewModel() : base()
    {
        HamburgerMenuItems = new(InitializeMenuItems());
        // HamburgerMenuItems must be assigned before this, because the queued delegate reads it.
        ActivateFirstVisibleView();
    }

    private void ActivateFirstVisibleView()
				{
        // Queuing at Input priority delays selection until the menu is set up. First throws if no
        // visible NavigationItem exists at that moment.
        Application.Current.Dispatcher.BeginInvoke(() =>
        {
            SetView(HamburgerMenuItems
                .OfType<NavigationItem>()
                .First(x => x.Visibility == Visibility.Visible)
            );
        }, DispatcherPriority.Input);
			}

    public void SetView(object NewView)
    {
        HamburgerMenuSelectedItem = NewView;
    }


    #region ------------ Command-Methodes SaveData, LoadData -----------------------

    /// <summary>
    /// Participant items are removed when no TeilnehmerInfos row exists, and inserted when the
    /// person is flagged as a participant. If both hold, they are removed and then put back.
    /// </summary>
    public async void LoadData(LoadEventMessage data)
    {
        await using (var DC = ConnectionManager.NewDataContext(nameof(LoadData)))
        {
            var param = (AutoLoadPerson)data.Parameters;
            var PersonId = param.ID;
            var p = await DC.PersonenInfos.Include("Kinder").SingleOrDefaultAsync(x => x.PersonID == PersonId);
            var t = await DC.TeilnehmerInfos.SingleOrDefaultAsync(x => x.TeilnehmerID == PersonId);
            InfoData.PersonInfo = new PersonInfoViewModel(PersonId, p);
            // A non-participant gets a null TeilnehmerInfo even when a participant row was found.
            InfoData.TeilnehmerInfo = param.IsTeilnehmer ? new TeilnehmerInfosViewModel(PersonId, t) : null;
            if (t == null)
            {
                // ToArray takes a snapshot so the collection is not changed while it is being
                // enumerated.
                foreach (var x in HamburgerMenuItems.Where<IHamburgerMenuItem>(TnDependendViews.Contains).ToArray())
                    HamburgerMenuItems.Remove(x);
                // If the selected item was just removed, the selection moves to the first
                // remaining visible item.
                if (TnDependendViews.Contains(HamburgerMenuSelectedItem))
                    ActivateFirstVisibleView();
            }
            if (param.IsTeilnehmer)
            {
                // Reversing and then inserting at 0 keeps their order at the top: Zuständige goes
                // in first, then Unterbringung ahead of it, giving Unterbringung, Zuständige, then
                // the rest.
                foreach (var x in TnDependendViews.Reverse().Where<IHamburgerMenuItem>(x => !HamburgerMenuItems.Contains(x)).ToArray())
                    HamburgerMenuItems.Insert(0, x);
            }

            // Only a manual selection pushes the fresh InfoData to the current sub-view model,
            // marked as OnNavigating.
            if (data.PublishReason is LoadReasons.ManualSelection)
                GetCurrentViewModel<NavigationAwareDataViewModelBase>()?
                    .LoadData(new LoadEventMessage(
                        this,
                        LoadReasons.OnNavigating,
                        InfoData
                    ));
        }
    }

    /// <summary>
    /// Every load request is accepted.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public bool SaveDataRequested(SaveEventMessage data)
    {
        // Returns false when there is no current sub-view model.
        return GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.SaveDataRequested(data) == true;
    }

    public bool SaveData(SaveEventMessage data)
    {
        // Failed is set before SaveDataEnded runs, so it sees the result.
        bool success = GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.SaveData(data) == true;
        data.Failed = !success;
        SaveDataEnded(data);
        return success;
    }

    public void SaveDataEnded(SaveEventMessage data)
    {
    }

    #endregion

    #region ------------ Handling of HamburgerMenu and Views  -----------------------

    public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        // The bank item reads PersonInfo.PersonID through a lambda each time it is called, so the
        // ID follows later loads. It needs LoadData to have set PersonInfo first.
        var AllMenuItems = new List<IHamburgerMenuItem>(
        [
            new NavigationItem("Informationen")
            {
                ToolTipText = "Rechtliche Lage, Migration und weitere Merkmale.",
                Glyph = "task-list",
                NavigationTarget = typeof(InformationView),
                NavigationTargetParameter = InfoData
            },
            new NavigationItem("Sozialversicherung")
            {
                ToolTipText = "Krankenkasse und Rentenversicherung.",
                Glyph = "label-text",
                NavigationTarget = typeof(SozVersView),
                NavigationTargetParameter = InfoData
            },
            new NavigationItem("Unterbringung")
            {
                ToolTipText = "Angaben zur Unterbringung, z.B. im Wohnheim.",
                Glyph = "house-7-filled",
                NavigationTarget = typeof(UnterbringungView),
                NavigationTargetParameter = InfoData
            },
            new NavigationItem("Zuständige Institute")
            {
                ToolTipText = "Angaben zum Sorgerecht, zur Werkstatt und zum Wohnheim.",
                Glyph = "subject-mecanics",
                NavigationTarget = typeof(ZuständigkeitenView),
                NavigationTargetParameter = InfoData
            },
            new NavigationItem("Bankverbindungen")
            {
                ToolTipText = "Bankkonten.",
                Glyph = "bank-info-filled",
                NavigationTarget = typeof(BankverbindungenView),
                NavigationTargetParameter = new BankverbindungenViewParams(this, "DBB67564-BC3A-4F72-80FC-47BACEB11C7F", 
                    ()=>InfoData.PersonInfo.PersonID, 
                    BankverbindungOwnerType.Person
                )
            },
        ]);
        // The cast assumes every item is a NavigationItem, which holds for the list above.
        TnDependendViews = [.. AllMenuItems.Where(x => TnDependendViewTypes.Contains((x as NavigationItem).NavigationTarget))];
        // The items are still recorded in TnDependendViews, so LoadData can add them back for a
        // participant.
        if (MainModule.TeilnehmerOperations.Active.IsMitarbeiter)
            AllMenuItems.RemoveAll(x => TnDependendViews.Contains(x));
        return AllMenuItems;
    }

    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        return Array.Empty<IHamburgerMenuBottomBarItem>();
    }
    
    #endregion
    
    #region ------------ permissions -----------------------
		
    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.TeilnehmerSachbearbeit;
    public override string ObjectPrefix => ClassicPageName;
		
    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetSdWeitereInfosViewPermissions();
    }
		
    #endregion
}

/// <summary>
/// Adds no members to InformationViewModel.
/// </summary>
public class SozVersViewModel : InformationViewModel
{
    public SozVersViewModel()
    {
    }
}
