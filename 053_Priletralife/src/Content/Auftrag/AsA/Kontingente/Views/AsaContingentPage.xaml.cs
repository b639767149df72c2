/*
 * Page for the AsA overview. It creates its own AsaContingentPageViewModel as DataContext and
 * keeps a typed reference to it. Of the load and save overrides, only LoadDataAsyncBegin does
 * work: it asks the view model to load with reason Instanciation. The background load returns
 * null, the partial and complete hooks do nothing, and SaveData reports success without saving.
 */
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Raldero.Infrastructure.Messages;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for AsaContingentPage.xaml
/// </summary>
public partial class AsaContingentPage : BasePage
{
    private readonly AsaContingentPageViewModel ViewModel;

    public AsaContingentPage()
    {
        InitializeComponent();
        DataContext = new AsaContingentPageViewModel();
        // Read back from DataContext right after assignment, so both refer to the same instance
        // until DataContext is replaced.
        ViewModel = (AsaContingentPageViewModel)DataContext;
    }

    public static string GetTitle()
    {
        return "AsA-Übersicht";
    }


    #region Page Load/Save Stuff

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Returning true lets the load continue after the view model has been asked to load.
        ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Instanciation));
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        return true;
    }

    #endregion Page Load/Save Stuff
}
