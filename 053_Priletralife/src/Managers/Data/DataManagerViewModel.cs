/*
 * Drives the data manager page: setting SelectedType has the factory create a context, starts its
 * load and refreshes the action menu, and each menu command is dispatched by its string parameter
 * to an operation on ActiveContext. ActiveContext is the shared state all commands act on; the
 * constructor fills it by selecting Personen. Operations show a busy text while they run, and
 * those taking a design argument copy it into the context's Design flag.
 */
using DevExpress.Mvvm.POCO;
using Raldero.Components.ActionMenu;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Properties;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Managers.Data.Views;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Managers.Data
{
  public class DataManagerViewModel : ViewModelBase, ISupportsActionMenu
  {
    private readonly DataManagerProviderFactory _factory;

    public DataManagerViewModel( DataManagerProviderFactory factory )
    {
      _factory = factory;
      // Created before SelectedType is set, since the menu items built after a type change
      // reference it.
      ActionCommand = new RelayCommand<string>( ActionCommandExecuted );
      AvailableTypes = new ObservableCollection<DataManagerTypes>( Enum.GetValues<DataManagerTypes>() );

      // Goes through OnTypeChanged, so construction already creates the first context and starts
      // its load.
      SelectedType = DataManagerTypes.Personen;
    }

    #region ISupportsActionMenu

    public ICommand ActionCommand { get; }

    private void ActionCommandExecuted( string command )
    {
      // Unknown strings do nothing; every handler is started with design false and not awaited, so
      // the command returns at once.
      switch ( command )
      {
        case "SHOW_DELETED":
          SwitchActiveView();
          return;
        case "SHOW_PROTOCOLS":
          ShowProtocols();
          return;
        case "DELETE":
          DeleteEntriesAsync( false );
          return;
        case "RESTORE":
          RestoreEntriesAsync( false );
          return;
        case "BATCH_EDIT":
          StartBatchEditAsync( false );
          return;
        case "FREE_EMAW":
          FreeEmawEntriesAsync( false );
          return;
      }

      return;
    }

    private Task FreeEmawEntriesAsync(bool b)
    {
      // The context call is not awaited; the completed task is returned at once and the flag is
      // unused.
      ActiveContext.FreeEmawEntriesAsync();
      return Task.CompletedTask;
    }

    private Task ShowProtocols()
    {
      Dialog.Settings.Padding = new Thickness( 0 );
      Raldero.Components.Dialogs.Dialog.ShowDialog( new[]
      {
        new DevExpress.Mvvm.UICommand( DialogResult.Close, "Schließen", null, false, true ),
      }, "Bestandsmanagerprotokolle", new DeletionProtocolsView() );
      return Task.CompletedTask;
    }

    public ObservableCollection<DataManagerTypes> AvailableTypes { get; }

    public DataManagerTypes SelectedType
    {
      get => GetValue<DataManagerTypes>();
      // There is no plain store here: OnTypeChanged saves the value and rebuilds the context, so
      // assigning the same type again still creates and reloads a new one.
      set => OnTypeChanged( value );
    }

    public IDataManagerContext ActiveContext
    {
      get => GetValue<IDataManagerContext>();
      set => SetValue( value );
    }

    #endregion

    private async Task SwitchActiveView()
    {
      await ActiveContext.SwitchActiveView();

      // The menu is rebuilt after the switch because its captions and commands depend on
      // ShowDeletedEntries.
      UpdateActionMenuItems?.Invoke( this );
    }

    private async Task DeleteEntriesAsync( bool design )
    {
      if ( !design )
      {
        // Busy is cleared in finally, so it is reset even if the delete throws.
        SetBusy( "Ausgewählte Einträge werden gelöscht..." );

        try
        {
          await ActiveContext.DeleteEntriesAsync();
        }
        finally
        {
          ClearBusy();
        }
        return;
      }

      SetBusy( "Designdaten werden vorbereitet..." );
      ActiveContext.Design = true;

      await ActiveContext.DeleteEntriesAsync();
      ActiveContext.Design = false;

      ClearBusy();
    }

    private async Task RestoreEntriesAsync( bool design )
    {
      // Set before the busy text and the call so the context already sees the mode; the finally
      // resets it to false.
      ActiveContext.Design = design;

      SetBusy( design ? "Designdaten werden vorbereitet..." : "Ausgewählte Einträge werden wiederhergestellt..." );

      try
      {
        await ActiveContext.RestoreEntriesAsync();
      }
      finally
      {
        ClearBusy();
        ActiveContext.Design = false;
      }
    }

    private async Task StartBatchEditAsync( bool design )
    {
      ActiveContext.Design = design;

      SetBusy( design ? "Designdaten werden vorbereitet..." : "Änderungen werden vorgenommen..." );

      try
      {
        // ToArray takes a snapshot of the selection, so later selection changes do not alter the
        // batch.
        await ActiveContext.BatchEditEntriesAsync( new BatchEditContext( ActiveContext.SelectedItems.ToArray(), ActiveContext.SelectedEditableProperty ) );
      }
      finally
      {
        ClearBusy();

        Changed( nameof( ActiveContext ) );
      }
    }

    private async Task StartLoadData()
    {
      SetBusy( ActiveContext.BusyText );
      try
      {
        await ActiveContext.LoadDataAsync();
      }
      finally
      {
        ClearBusy();
      }

      // Outside the finally, so a failed load clears the busy text but skips this notification.
      Changed( nameof( ActiveContext ) );
    }

    private void OnTypeChanged( DataManagerTypes type )
    {
      SetValue( type, nameof( SelectedType ) );

      // The dialog service is fetched through a lambda, only when the context calls it;
      // StartLoadData is not awaited, so the menu updates while loading runs.
      ActiveContext = _factory.Create( type, () => GetDialogService( "PrintContextSelector" ) );
      StartLoadData();

      UpdateActionMenuItems?.Invoke( this );
    }

    #region Overrides of TrackableMvvmViewModel

    protected override bool ChangeTrackingEnabled => false;

    #endregion

    #region ISupportsActionMenu

    public ActionItemBase[] ActionMenuItems =>
    [
      new ActionItem
      {
        // Built anew on each read: with ShowDeletedEntries true the first item restores, otherwise
        // it deletes; a null context counts as false and gives the delete item.
        Caption = ActiveContext?.ShowDeletedEntries ?? false
          ? "Ausgewählte Daten wiederherstellen"
          : "Ausgewählte Daten löschen",

        IconKey = ActiveContext?.ShowDeletedEntries ?? false
          ? "trash-refresh"
          : "trash-small",
        Command = ActionCommand,
        CommandParameter = ActiveContext?.ShowDeletedEntries ?? false
          ? "RESTORE"
          : "DELETE",
      },
      new ActionSeparatorItem(),
      new ActionItem
      {
        Caption = ActiveContext?.ShowDeletedEntries ?? false
          ? "Gelöschte Einträge verbergen"
          : "Gelöschte Einträge anzeigen",

        IconKey = "Microsoft_ShowAllFiles_24x",
        Command = ActionCommand,
        CommandParameter = "SHOW_DELETED",
      },
      new ActionItem
      {
        Caption = "Protokolle anzeigen",
        Command = ActionCommand,
        IconKey = "Microsoft_WDTileSettings_24x",
        CommandParameter = "SHOW_PROTOCOLS",
      },
    ];

    public ActionItemBase[] ContextMenuItems => [];

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion
  }
}
