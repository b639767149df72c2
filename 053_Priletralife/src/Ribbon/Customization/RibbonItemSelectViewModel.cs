using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using DevExpress.Mvvm;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Ribbon.Customization;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Read-only picker over ribbon items; it can be loaded but never saved, and selecting closes the
/// dialog with OK.
/// </summary>
public class RibbonItemSelectViewModel : ListDataItemsViewModel<RibbonItemBase>
{
    /// <summary>
    /// Lock-Objekt für RibbonItemCollection.
    /// </summary>
    private readonly object ItemCollectionLock = new object();

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonItemSelectViewModel"/>-Klasse.
    /// </summary>
    /// <param name="RibbonItems">Ribbon-Elemente, die dargestellt werden sollen.</param>
    public RibbonItemSelectViewModel(List<RibbonItemBase> RibbonItems)
    {
        // The command can only run while at least one item is selected; see
        // SelectCommandCanExecute.
        SelectCommand = new RelayCommand(SelectCommandExecuted, SelectCommandCanExecute);

        // Must run before LoadData, because items are added from a worker thread; without the
        // shared lock a WPF binding on Items would fail on cross-thread changes.
        BindingOperations.EnableCollectionSynchronization(Items, ItemCollectionLock);
        LoadData(new LoadEventMessage(this, LoadReasons.FullLoad, RibbonItems));
    }

    /// <summary>
    /// Stellt den Befehl für das Auswählen eines Ribbon-Eintrags dar.
    /// </summary>
    public RelayCommand SelectCommand { get; private set; }

    /// <summary>
    /// Führt den <see cref="SelectCommand"/> aus.
    /// </summary>
    /// <param name="Parameter">Zu verwendende Parameter.</param>
    private void SelectCommandExecuted(object Parameter)
    {
        // When no dialog service is available the command does nothing, and the window stays open.
        CurrentWindowService?.Close(MessageResult.OK);
    }

    /// <summary>
    /// Stellt den Dialogdienst des aktuellen Fensters dar.
    /// </summary>
    private ICurrentDialogService CurrentWindowService
    {
        get
        {
            try
            {
                // Any failure while resolving the service is swallowed and treated as no dialog
                // service.
                return this.GetService<ICurrentDialogService>();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Ruft ab, ob der <see cref="SelectCommand"/> ausgeführt werden kann.
    /// </summary>
    /// <param name="Parameter">Zu verwendende Parameter.</param>
    /// <returns><c>True</c>, wenn die Ausführung möglich ist. Ansonsten <c>False</c>.</returns>
    private bool SelectCommandCanExecute(object Parameter)
    {
        return SelectedItems != null && SelectedItems.Any();
    }

    /// <summary>
    /// Lädt die im ViewModel anzuzeigenden Informationen.
    /// </summary>
    /// <param name="data">Nachricht zum auszuführenden LoadEvent.</param>
    public override void LoadData(LoadEventMessage data)
    {
        // Datenabruf ist asynchron.

        SetBusy("Verfügbare Elemente werden abgerufen...");

        // Cleared on the calling thread before the worker starts, so a reload never mixes old and
        // new items.
        Items.Clear();
        // Parameters must be a List of RibbonItemBase; any other type throws an
        // InvalidCastException here.
        List<RibbonItemBase> RibbonItems = (List<RibbonItemBase>)data.Parameters;

        // Busy state is cleared on the worker only after every item has been added.
        System.Threading.Tasks.Task.Run(() =>
        {
            PublishDataAsync(RibbonItems);
            ClearBusy();
        });
    }

    private void PublishDataAsync(List<RibbonItemBase> RibbonItems)
    {
        // Items appear sorted by caption regardless of the order they were passed in.
        foreach (RibbonItemBase Item in RibbonItems.OrderBy(x => x.Caption))
            lock (ItemCollectionLock)
                Items.Add(Item);
    }

    /// <summary>
    /// Ruft den Status ab, ob der Ladevorgang ausgeführt werden kann.
    /// </summary>
    /// <param name="data">Nachricht zum auszuführenden LoadEvent.</param>
    /// <returns>Ladevorgang kann ausgeführt werden = <c>True</c>. Ansonsten <c>False</c>.</returns>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Ruft ab, ob der Speichervorgang ausgeführt werden kann.
    /// </summary>
    /// <param name="data">Nachricht zum auszuführenden SaveEvent.</param>
    /// <returns>Speichervorgang kann ausgeführt werden = <c>True</c>. Ansonsten <c>False</c>.</returns>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        // The selection is never persisted.
        return false;
    }

    public override bool SaveData(SaveEventMessage data) => true;
}
