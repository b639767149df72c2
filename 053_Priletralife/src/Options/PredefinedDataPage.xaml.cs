/*
 * Backs a page that hosts a view model for switching between several views through a hamburger
 * menu, and saves through whichever of those views is current. Loading renews the data context on
 * a background worker and, unless it failed or was cancelled, selects the first menu item. On a
 * load error the user can retry or cancel. Saving hands the request to the current view model and
 * repeats the save for as long as the user chooses Retry.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using static Priletra.Navigator.BasePageCore;
using IconColors = Priletra.Navigator.BasePageCore.IconColors;

namespace Priletra.life.Options;

/// <summary>
/// Interaction logic for PredefinedDataPage.xaml
/// </summary>
public partial class PredefinedDataPage : BasePage
{
    /// <summary>
    /// Also serves as the DataContext, and it is assigned before InitializeComponent, so the XAML
    /// content has its context from the moment it is created.
    /// </summary>
    readonly PredefinedDataPageViewModel ViewModel;

    public PredefinedDataPage()
    {
        DataContext = ViewModel = new PredefinedDataPageViewModel();
        InitializeComponent();
    }

    /// <summary>
    /// Chains to the parameterless constructor, so ViewModel exists before the view of the given
    /// type is selected.
    /// </summary>
    public PredefinedDataPage(Type preselectedViewModelType) : this()
    {
        ViewModel.SelectViewByType(preselectedViewModelType);
    }

    /// <summary>
    /// Ignores both arguments and always reports Aufgabenbereich; the override below does the same.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.Aufgabenbereich;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.Aufgabenbereich;
    }

    protected override void ActivateActionMenu()
    {
        // Save-and-close is the only action this page adds to the menu.
        AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.ButtonTextSaveAndClose, Icons.Save, false,
            IconColors.Green, IconColors.Generic);
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // Runs on the worker thread. Returning null means LoadDataAsyncComplete receives no loaded
        // data.
        RenewContext(worker);
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData,
        int PercentageLoaded)
    {
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData,
        Exception Exception, bool Canceled)
    {
        // Cancel returns true and Retry returns false; any other dialog result falls through to
        // the final true.
        if (Exception != null)
        {
            var result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                MsgButtons.RetryCancel, MsgIcons.Warning, exception: Exception);
            if (result == MsgResult.Cancel) return true;
            if (result == MsgResult.Retry) return false;
        }
        else
        {
            // First() needs at least one menu item and throws on an empty list.
            if(!Canceled)
                ViewModel.HamburgerMenuSelectedItem = ViewModel.HamburgerMenuItems.First();
        }

        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // Null when no view is current or it is not of this base type; nothing is saved then and
        // the method returns true.
        var currentViewModel = ViewModel.GetCurrentViewModel<Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase>();

        if (currentViewModel != null)
        {
            var saveEvent = new SaveEventMessage(this, SaveReasons.PageClosedSave);

            // If the view declines the save request, nothing is saved and closing goes ahead with
            // true.
            if (!currentViewModel.SaveDataRequested(saveEvent))
                return true;

            // The busy state is cleared after both success and failure, so it never stays up
            // behind the error dialog. Ignore leaves the loop and returns true, and Cancel returns
            // false. Any other result runs the save again, just as Retry does.
            while (true)
            {
                ViewModel.SetBusy("Daten werden gespeichert...");
                if (currentViewModel.SaveData(saveEvent))
                {
                    ViewModel.ClearBusy();
                    break;
                }
                else
                    ViewModel.ClearBusy();

                var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                    Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Warning,
                    MsgResult.Cancel);

                if (result == MsgResult.Retry)
                    continue;

                if (result == MsgResult.Ignore)
                    break;

                if (result == MsgResult.Cancel)
                    return false;

            }
        }

        return true;
    }

    /// <inheritdoc />
    public override void Print(bool Preview, bool Design)
    {
    }
}
