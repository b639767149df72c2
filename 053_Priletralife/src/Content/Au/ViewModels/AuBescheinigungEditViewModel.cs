/*
 * Edits a sick-note record: it picks the attendance key that matches the record's child-sick,
 * first and follow-up flags, and manages the record's attached scan. The scan state lives in five
 * shared properties: HasScan, HasNewFile, FilePath, SelectedFile and ScanCommandsVisibility. Five
 * string commands (ADD, OPEN, PRINT, MAIL, DELETE) read and change that state through one
 * RelayCommand. A newly picked local file is opened through the shell. A stored scan is opened,
 * printed, mailed or deleted through AuFileManager, looked up by Data.Id.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using System.Diagnostics;

using Priletra.life.Content.Au.Manager;
using Priletra.life.Content.Doku;
using Raldero.Components.Commands;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.Enumerations;
using Priletra.life.emawUi;

namespace Priletra.life.Content.Au.ViewModels
{
  public class AuBescheinigungEditViewModel : EntryBaseAwSyncEditViewModel<AuBescheinigungViewModel, data.EntityClasses.AnwesenheitAUB>
  {
    /// <summary>
    /// Set once in the constructor; when true, GetAnwesenheitsschlüsselAsync tries an emaw-named
    /// key before the flag-based lookups.
    /// </summary>
    private readonly bool _IsEmawAktiv;

    /// <summary>
    /// HasScan is copied from the data before ScanCommandsVisibility is worked out, so a record
    /// with a stored scan starts with its scan commands visible. The optional file is written into
    /// SelectedFile by property name.
    /// </summary>
    public AuBescheinigungEditViewModel(AuBescheinigungViewModel data, bool isEmawAktiv, object file = null)
    {
      this.Data = data;
      _IsEmawAktiv = isEmawAktiv;

      this.HasScan = data.HasScan;

      this.SetValue(file, "SelectedFile");

      this.ScanCommandsVisibility = (this.HasScan == true) ? Visibility.Visible : Visibility.Collapsed;

      this.ActionCommand = new RelayCommand<string>(this.ActionCommandExecuted, this.ActionCommandCanExecute);
    }


    private static readonly Enumerations.AnwesendEmawSchluessel[] EmawKrankKeys = { AnwesendEmawSchluessel.FehlzeitKind, AnwesendEmawSchluessel.FehlzeitErst, AnwesendEmawSchluessel.FehlzeitFolge };

    /// <summary>
    /// Returns the first match in this order: the emaw-named key (only when emaw is active and a
    /// match exists), then the client-wide key when auftragId is null, otherwise the key for that
    /// order. KindKrank wins over Erstbescheinigung. For example, KindKrank false and
    /// Erstbescheinigung true gives FehlzeitErst, or the key with IstAUBSchlüssel set.
    /// </summary>
    protected override async Task<Priletra.life.data.EntityClasses.Anwesenheitsschluessel> GetAnwesenheitsschlüsselAsync(int? auftragId)
    {

      await using (var db = ConnectionManager.NewDataContext(nameof(GetAnwesenheitsschlüsselAsync)))
      {
        if (_IsEmawAktiv)
        {
          var schlüsselArt = this.Data.KindKrank == true ? AnwesendEmawSchluessel.FehlzeitKind : (this.Data.Erstbescheinigung ? AnwesendEmawSchluessel.FehlzeitErst : AnwesendEmawSchluessel.FehlzeitFolge);
          var keyName = EmawData.GetAnwesenheitenKey(schlüsselArt);

          Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen schlüssel;
          if (EmawKrankKeys.Contains(schlüsselArt))
          {
            // Rows with a null emawName are loaded too, so the helper also sees rows without a
            // stored name, along with their key ID. The helper is a .NET method, so the final
            // match runs in memory after ToArrayAsync.
            schlüssel = (await db.AnwesenheitsschluesselMassnahmen
                           .AsNoTracking()
                           .Where(a => a.AuftragID == auftragId && (a.emawName == null || a.emawName == keyName))
                           .ToArrayAsync())
                           .FirstOrDefault(x => Priletra.emaw.Core.Helper.GetEmawName(x.emawName, x.AnwesenheitsschluesselID) == keyName);
          }
          else
          {
            schlüssel = db.AnwesenheitsschluesselMassnahmen
                           .Where(a => a.AuftragID == auftragId && a.emawName != null && a.emawName == keyName)
                           .FirstOrDefault();
          }

          if (schlüssel != null) return schlüssel;
        }
        // SingleOrDefaultAsync returns null when no key is flagged and throws when more than one
        // row matches.
        if (auftragId == null)
          return await db.AnwesenheitsschluesselMandanten
            .AsNoTracking()
            .SingleOrDefaultAsync(x => x.MandantID == Priletra.life.Identity.IdentityManager.ClientId
              && (this.Data.KindKrank == true ? x.IstAUBKindkrankSchlüssel == true :
                      this.Data.Erstbescheinigung ? x.IstAUBSchlüssel == true : x.IstAUBFolgeSchlüssel == true));

        return await db.AnwesenheitsschluesselMassnahmen
          .AsNoTracking()
          .SingleOrDefaultAsync(x => x.AuftragID == auftragId.Value
            && (this.Data.KindKrank == true ? x.IstAUBKindkrankSchlüssel == true :
                    this.Data.Erstbescheinigung ? x.IstAUBSchlüssel == true : x.IstAUBFolgeSchlüssel == true));
      }
    }

    protected override bool ChangeTrackingEnabled
    {
      get { return false; }
    }

    #region SelectedFile

    public bool HasScan
    {
      get { return this.GetValue<bool>(); }
      set { this.SetValue(value); }
    }

    public Visibility ScanCommandsVisibility
    {
      get { return this.GetValue<Visibility>(); }
      set { this.SetValue(value); }
    }

    public string FilePath
    {
      get { return this.GetValue<string>(); }
      set { this.SetValue(value); }
    }

    public bool HasNewFile
    {
      get { return this.GetValue<bool>(); }
      set { this.SetValue(value); }
    }

    public object SelectedFile
    {
      get { return this.GetValue<object>(); }
      set { this.SetValue(value, OnSelectedFileChanged); }
    }

    /// <summary>
    /// An existing local FileInfo sets both FilePath and HasNewFile, while an online entry sets
    /// only HasNewFile and leaves FilePath unchanged. Visibility becomes Visible in every case,
    /// even when SelectedFile is null.
    /// </summary>
    private void OnSelectedFileChanged()
    {
      if (this.SelectedFile is FileInfo fileInfo)
      {
        if (File.Exists(fileInfo.FullName))
        {
          FilePath = fileInfo.FullName;
          HasNewFile = true;
        }
      }
      else if (this.SelectedFile is OnlineDirectoryEntryFile)
      {
        HasNewFile = true;
      }

      this.ScanCommandsVisibility = Visibility.Visible;
    }
    #endregion
    #region ACTION-Command

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// PRINT and MAIL require a stored scan because they act through AuFileManager by record ID.
    /// OPEN and DELETE also accept a file that has not been stored yet. Any unknown parameter
    /// disables the command.
    /// </summary>
    private bool ActionCommandCanExecute(string parameter)
    {
      switch (parameter)
      {
        case "ADD":
          return true;
        case "OPEN":
          return HasScan || HasNewFile;
        case "PRINT":
          return HasScan;
        case "MAIL":
          return HasScan;
        case "DELETE":
          return HasScan || HasNewFile;
        default:
          return false;
      }
    }

    /// <summary>
    /// An unknown parameter throws, so every button parameter must be one of the five cases.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
      switch (parameter)
      {
        case "ADD":
          StartAddFile();
          break;
        case "OPEN":
          OpenFile();
          break;
        case "PRINT":
          PrintFile();
          break;
        case "MAIL":
          MailFile();
          break;
        case "DELETE":
          StartDeleteFile();
          break;
        default:
          throw new NotSupportedException();
      }
    }

    private void StartAddFile()
    {
      using (CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog
      {
        Title = "Wählen Sie die hinzuzufügende Datei aus:",
        Multiselect = false,
        EnsureFileExists = true,
        EnsurePathExists = true,
      })
      {
        openFileDialog.Filters.Add(new CommonFileDialogFilter("Alle erlaubten Dateitypen", "*.pdf; *.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib; *.pic; *.tga; *.wpg"));
        openFileDialog.Filters.Add(new CommonFileDialogFilter("PDF-Dokument", "*.pdf"));
        openFileDialog.Filters.Add(new CommonFileDialogFilter("Bild", "*.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib; *.pic; *.tga; *.wpg"));
        // Cancelling the dialog leaves the state unchanged. SelectedFile is not set here, so
        // OpenFile later takes the FilePath branch.
        if (openFileDialog.ShowDialog() == CommonFileDialogResult.Ok && File.Exists(openFileDialog.FileName))
        {
          FilePath = openFileDialog.FileName;
          HasNewFile = true;
        }
      }
    }

    /// <summary>
    /// A new file opens from its local path when that path exists. Otherwise the online entry is
    /// used, which covers an online file whose FilePath was never set. Without a new file, the
    /// stored scan opens by record ID.
    /// </summary>
    private void OpenFile()
    {
      if (HasNewFile)
      {
        if (File.Exists(FilePath))
        {
          // UseShellExecute makes the path open with its associated program; without it, .NET Core
          // would try to run a document file as an executable and fail.
          var psi = new ProcessStartInfo(FilePath)
          {
            UseShellExecute = true
          };
          try
          {
            Process.Start(psi);
          }
          catch (Exception exp)
          {
            Msg.ShowThread("Datei öffnen", "Fehler beim Öffnen", "Es gab einen Fehler beim Öffnen der Datei '" + FilePath + "'. Dies könnte z.B. daran liegen das in Windows kein Standardprogramm für die Dateiendung angegeben ist.<br />Die genaue Fehlermeldung entnehmen sie den Details.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK, exp);
          }
        }
        else if (this.SelectedFile is OnlineDirectoryEntryFile odef)
        {
          odef.Open();
        }
      }
      else
      {
        AuFileManager.Instance.OpenFile(this.Data.Id);
      }
    }

    private void PrintFile()
    {
      AuFileManager.Instance.PrintFile(this.Data.Id);
    }

    private void MailFile()
    {
      AuFileManager.Instance.MailFile(this.Data.Id);
    }

    private void StartDeleteFile()
    {
      if (Msg.Show("AU-Bescheinigung", "Bescheinigung löschen", "Wenn Sie die Bescheinigung löschen wird diese aus der Online-Bibliothek entfernt. Lokale Dateien sind davon nicht betroffen. Wollen Sie fortfahren?", MsgButtons.YesNoCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.Yes)
      {
        this.DeleteFile();
      }
    }

    /// <summary>
    /// A record with Id 0 has nothing stored, so only the local state is reset. Otherwise the
    /// stored file is fetched and deleted, and a missing file is skipped through the null check.
    /// </summary>
    private void DeleteFile()
    {
      if (this.Data.Id == 0)
      {
        this.HasNewFile = false;
        this.FilePath = null;
        this.HasScan = false;
        this.SelectedFile = null;
        // This must come after SelectedFile = null, because the SelectedFile setter passes
        // OnSelectedFileChanged, which sets Visible.
        this.ScanCommandsVisibility = Visibility.Collapsed;
        return;
      }

      var file = GetFile();
      file?.Delete();

      this.HasScan = false;
      this.SelectedFile = null;
      // Same order as above: collapsing after clearing SelectedFile keeps the commands hidden.
      this.ScanCommandsVisibility = Visibility.Collapsed;
    }
    private DirectoryEntryFile GetFile()
    {
      return AuFileManager.Instance.GetFile(this.Data.Id);
    }


    #endregion


    /// <summary>
    /// Reads and writes an application setting, so the last AwSync choice made in any sick-note
    /// editor becomes the default for the next one.
    /// </summary>
    public override bool DefaultAwSyncValue
    {
      get { return App.Settings.LastAuBescheinigungAwSyncSetting; }
      set { App.Settings.LastAuBescheinigungAwSyncSetting = value; }
    }

  }
}
