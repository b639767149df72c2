/*
 * Lists the files of the internal data manager document library as protocol rows. LoadData clears
 * the list, shows a busy text and starts a background scan of the root directory and each child
 * directory it returns. Files are added on the UI thread, and the busy text is cleared when the
 * scan ends. The open command opens the selected row's file.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.life.Administration;
using Raldero.life.Administration.Components.Reporting;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using static Priletra.life.Managers.Data.DeletionProtocolsViewModel;

namespace Priletra.life.Managers.Data
{
  public class DeletionProtocolsViewModel : ListDataItemsViewModel<DeletionProtocolViewModel>
  {
    private readonly OnlineDokumentenBibliothek Library =
      new InterneDokumentenBibliothek(InterneBibliotheksarten.Datenmanager);

    public DeletionProtocolsViewModel()
    {
      // CanExecute keeps the command disabled while nothing is selected.
      OpenSelectedProtocolCommand = new RelayCommand(o => SelectedItem.OnlineFile.Open(),
                                                     o => SelectedItem != null);
    }

    public override void LoadData(LoadEventMessage data)
    {
      SetBusy("Löschprotokolle werden abgerufen...");

      // Cleared first so a reload does not duplicate rows.
      Items.Clear();
      LoadFilesAsync();
    }

    /// <summary>
    /// Declared async void, so LoadData cannot await it; the finally clears the busy text even when
    /// the scan throws.
    /// </summary>
    private async void LoadFilesAsync()
    {
      Task task = Task.Run( () =>
      {
        AddFiles(Library.GetFileList(Library.DirectoryRootTreeNode, true).OfType<OnlineDirectoryEntryFile>());

        foreach (var child in Library.DirectoryRootTreeNode.GetChildDirectorys())
          AddFiles(Library.GetFileList(child.TreeNode, true).OfType<OnlineDirectoryEntryFile>());
      } );

      try
      {
        await task;
      }
      finally
      {
        ClearBusy();
      }
    }

    private void AddFiles(IEnumerable<OnlineDirectoryEntryFile> OnlineFiles)
    {
      // Invoke blocks the worker until the UI thread has added the batch, so Items only changes on
      // the UI thread.
      App.Dispatcher.Invoke(() =>
      {
        foreach (var onlineFile in OnlineFiles)
          Items.Add(new DeletionProtocolViewModel(onlineFile));
      });
    }

    /// <summary>
    /// Loading is always accepted, and saving is always refused.
    /// </summary>
    public override bool LoadDataRequested( LoadEventMessage data ) => true;
    public override bool SaveDataRequested( SaveEventMessage data ) => false;
    public override bool SaveData( SaveEventMessage data ) => false;

    public RelayCommand OpenSelectedProtocolCommand { get; private set; }
  }

  public class DeletionProtocolViewModel : ViewModelBase
  {
    internal OnlineDirectoryEntryFile OnlineFile;

    protected override bool ChangeTrackingEnabled => false;

    public DeletionProtocolViewModel(OnlineDirectoryEntryFile OnlineFile)
    {
      // The cast requires Created to hold a date.
      CreationDate = (DateTime)OnlineFile.Created;
      Designation = OnlineFile.Bezeichnung;

      this.OnlineFile = OnlineFile;
    }

    public DateTime CreationDate
    {
      get => GetValue<DateTime>();
      set => SetValue(value);
    }

    public string Designation
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
  }
}
