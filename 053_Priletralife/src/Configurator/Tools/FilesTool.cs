/*
 * Configures and runs a page field that holds a list of documents kept in an online document
 * library, with the field's value stored as a string of document IDs. Setting Value parses the IDs
 * into FileList entries, and adding or removing entries writes the joined IDs back into Value when
 * the page is not in design mode. Two flags keep these two directions from re-triggering each
 * other. Add, open, edit and remove run through relay commands whose can-execute checks use the
 * design-mode state, the permission flags and the count limits. All instances share one static
 * library and root folder; uploads go into a per-page, per-field folder beneath that root, and
 * MinLength and MaxLength drive the DX validation members that the add and remove paths
 * re-announce.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using UICommand = DevExpress.Mvvm.UICommand;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using seltania.controlsWPF;
using Priletra.life.Classes;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Controls.Controls;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Reporting.Classes;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Validation;
using Raldero.Components;
using Raldero.Components.Base;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Classes;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Converters;
using System.Xml.Serialization;
using UIViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Configurator.Tools;

public class FilesTool : ToolBase, IColorable, DevExpress.Xpf.Editors.Validation.ISupportDXValidation, ISupportsTokenTool
{
  private string _Value;
  private string _DefaultValue;
  private bool _CanAdd;
  private bool _CanRemove;
  private bool _CanEdit;
  private int? _MaxLength;
  private int? _MinLength;
  private string _NullText;
  private SqlFieldDescription[] _SqlMapping;
  private Brush _EditorForeGround;
  private Brush _EditorBackground;
  private Brush _EditorBorderBrush;
  private Brush _LabelForeground;
  private Brush _LabelBackground;
  private readonly bool IsEditing;
  private readonly bool IsAdding;
  /// <summary>
  /// Shared by every FilesTool instance; InitializeLibrary replaces it when the current instance's
  /// context prefix, category name or connection string differs, so instances with different
  /// settings replace it for one another.
  /// </summary>
  private static OnlineDokumentenBibliothek Library;
  /// <summary>
  /// Root tree node of Library, reassigned only together with it in InitializeLibrary so the two
  /// belong to the same library instance.
  /// </summary>
  private static TreeNode RootDirectory;
  /// <summary>
  /// Folder for the page (named by ChildDirectoryName) and the field's own folder inside it (named
  /// by the tool ID); both stay null until InitializeFolders runs.
  /// </summary>
  private TreeNode PageFolder;
  private TreeNode FieldFolder;
  internal UICommand EditOkDialogCommand;
  internal UICommand EditCancelDialogCommand;
  /// <summary>
  /// Loaded on first use by GetDialogService and then shared by all instances.
  /// </summary>
  private static ResourceDictionary DialogTemplates;
  /// <summary>
  /// Set while UpdateFileIDs writes Value, so the Value setter does not parse the IDs it was just
  /// given back into the list.
  /// </summary>
  private bool IsUpdatingFileIDs;
  /// <summary>
  /// Set while the list is rebuilt from IDs or from the field folder; a rebuild requested during
  /// that time is skipped.
  /// </summary>
  private bool IsUpdatingFileList;

  [CategoryAttribute("Dateioperationen")]
  [DisplayName("Dokumente")]
  [DescriptionAttribute("Enthält die Dokumente, die in der Liste enthalten sind.")]
  [FileEntryInstanceInitializer(typeof (FileSourceLibrary), "aus einer Bibliothek")]
  [FileEntryInstanceInitializer(typeof (FileSourceLocalFileSystem), "von diesem Computer")]
  public FileEntryCollection FileList { get; private set; } = new FileEntryCollection();

  [XmlIgnore]
  [Browsable(false)]
  public string ContextPrefix { get; set; } = "CustomPage";

  [XmlIgnore]
  [Browsable(false)]
  public string CategoryName { get; set; } = "[intern] PageConfig_(Eigene Seiten)";


  [XmlIgnore]
  [Browsable(false)]
  public InterneBibliotheksarten InterneBibliotheksart { get; set; } = InterneBibliotheksarten.PageConfigFilesTool;

  public FilesTool()
  {
    EditCommand = new RelayCommand<FileToolEntry>(EditCommandExecuted, EditCommandCanExecute);
    FileAddCommand = new RelayCommand<string>(AddCommandExecuted, AddCommandCanExecute);
    OpenCommand = new RelayCommand<FileToolEntry>(OpenCommandExecuted, OpenCommandCanExecute);
    RemoveCommand = new RelayCommand<FileToolEntry>(RemoveCommandExecuted, RemoveCommandCanExecute);

    // One NVarChar column mapped to Value, which holds the ID string.
    this._SqlMapping = new SqlFieldDescription[]
    {
      new SqlFieldDescription(SqlDbType.NVarChar, "", "", "Value", 0)
    };

    // Buttons for the edit dialog; StartEdit compares the Id of the pressed command against
    // MessageResult.OK to decide whether to keep the changes.
    this.EditOkDialogCommand = new UICommand()
    {
      Id = (object) MessageResult.OK,
      Caption = (object) "Spei_chern",
      IsCancel = false,
      IsDefault = true
    };
    this.EditCancelDialogCommand = new UICommand()
    {
      Id = (object) MessageResult.Cancel,
      Caption = (object) "Abbre_chen",
      IsCancel = true,
      IsDefault = false
    };
  }

  public override DateTime _CreationTime => DateTime.Parse("2016-07-11");

  public override string _Description => "Ein Feld, mit dem ein oder mehrere Dateien in die Online-Bibliothek hochgeladen werden können.";

  public override string _Name => "Dateiliste";

  public override string _TypeName => nameof (FilesTool);

  public override string ToolboxName => "Dateiliste";

  public override string ToolboxToolTip => this._Description;

  [DisplayName("Bezeichnung")]
  [CategoryAttribute("Allgemein")]
  [DescriptionAttribute("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
  public override string Caption
  {
    get => this._Caption;
    set => this.ProcessCaption(value);
  }

  [CategoryAttribute("Daten")]
  [DisplayName("Datei-IDs")]
  [DescriptionAttribute("Enthält die IDs der Dokumente in diesem Feld.")]
  [XmlIgnore]
  [TypeConverter(typeof (string))]
  [MergableProperty(false)]
  public override object Value
  {
    get => (object) this._Value;
    set
    {
      // Any value is stored as its string form, e.g. an int 5 becomes "5", and null stays null.
      this._Value = value != null ? value.ToString() : (string) null;
      this.Changed(nameof (Value));
      // When UpdateFileIDs is the writer, the list already matches the IDs, so rebuilding is
      // skipped.
      if (this.IsUpdatingFileIDs)
        return;
      this.UpdateFileList();
    }
  }

  [CategoryAttribute("Daten")]
  [DisplayName("Standardwert")]
  [DescriptionAttribute("Enthält die IDs der Standarddokumente in diesem Feld. Dieser Wert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
  [TypeConverter(typeof (string))]
  public override object DefaultValue
  {
    get => (object) this._DefaultValue;
    set
    {
      // Stored as text like Value; in design mode UpdateFileList reads this instead of Value, but
      // setting it does not rebuild the list itself.
      this._DefaultValue = value != null ? value.ToString() : (string) null;
      this.Changed(nameof (DefaultValue));
    }
  }

  [CategoryAttribute("Dateioperationen")]
  [DisplayName("Hinzufügen gestatten")]
  [DescriptionAttribute("Bestimmt, ob durch Benutzer Dateien hinzugefügt werden dürfen.")]
  [TypeConverter(typeof (bool))]
  public bool CanAdd
  {
    get => this._CanAdd;
    set
    {
      this._CanAdd = value;
      this.Changed(nameof (CanAdd));
    }
  }

  [CategoryAttribute("Dateioperationen")]
  [DisplayName("Entfernen gestatten")]
  [DescriptionAttribute("Bestimmt, ob durch Benutzer Dateien entfernt werden dürfen. Vor dem Speichern hinzugefügte Dateien dürfen immer entfernt werden.")]
  [TypeConverter(typeof (bool))]
  public bool CanRemove
  {
    get => this._CanRemove;
    set
    {
      this._CanRemove = value;
      this.Changed(nameof (CanRemove));
    }
  }

  [CategoryAttribute("Dateioperationen")]
  [DisplayName("Editieren gestatten")]
  [DescriptionAttribute("Bestimmt, ob durch Benutzer Dateieinträge geändert werden dürfen (z.B. Name, Beschreibung).")]
  [TypeConverter(typeof (bool))]
  public bool CanEdit
  {
    get => this._CanEdit;
    set
    {
      this._CanEdit = value;
      this.Changed(nameof (CanEdit));
    }
  }

  [DisplayName("Maximale Anzahl")]
  [CategoryAttribute("Dateioperationen")]
  [DescriptionAttribute("Legt fest, wie viele Dateien maximal hochgeladen werden dürfen.")]
  public int? MaxLength
  {
    get => this._MaxLength;
    set
    {
      this._MaxLength = value;
      this.Changed(nameof (MaxLength));
      // Re-announces the validation properties because the count limit changed even though the
      // list did not.
      this.ValidateFileList();
    }
  }

  [DisplayName("Minimale Anzahl")]
  [CategoryAttribute("Dateioperationen")]
  [DescriptionAttribute("Legt fest, wie viele Dateien mindestens hochgeladen werden müssen.")]
  public int? MinLength
  {
    get => this._MinLength;
    set
    {
      this._MinLength = value;
      this.Changed(nameof (MinLength));
      this.ValidateFileList();
    }
  }

  [DisplayName("Wasserzeichen-Text")]
  [CategoryAttribute("Allgemein")]
  [DescriptionAttribute("Wird angezeigt, wenn kein Wert angegeben wurde.")]
  [DefaultValue("Keine Dateien vorhanden.")]
  public string NullText
  {
    get => this._NullText;
    set
    {
      this._NullText = value;
      this.Changed(nameof (NullText));
    }
  }

  public override string ToolboxGroupName => "Eingabe";

  /// <summary>
  /// Getter-only with no initializer, so it stays false; the same holds for SupportsUseInTable.
  /// </summary>
  [Browsable(false)]
  public override bool SupportsDisplayInTable { get; }

  [Browsable(false)]
  public override bool SupportsUseInTable { get; }

  public override SqlFieldDescription[] SqlMapping
  {
    get => this._SqlMapping;
    set
    {
      this._SqlMapping = value;
      this.Changed(nameof (SqlMapping));
    }
  }

  public override Tuple<DataTemplate, DataTemplate> Icon => Priletra.life.Enumerations.Listings.Icons["FileTool"];

  [Browsable(false)]
  public Brush EditorForegroundResolved
  {
    // Falls back to the theme brush when no colour is set or the converter returns null; the other
    // resolved brushes follow the same pattern, with transparent as the label background fallback.
    get => ThemedColorConverter.Convert(this.EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
  }

  [Browsable(false)]
  public Brush EditorBackgroundResolved
  {
    get => ThemedColorConverter.Convert(this.EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
  }

  [Browsable(false)]
  public Brush EditorBorderBrushResolved
  {
    get => ThemedColorConverter.Convert(this.EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
  }

  [Browsable(false)]
  public Brush LabelForegroundResolved
  {
    get => ThemedColorConverter.Convert(this.LabelForeground) ?? App.GetBrush("QlGrayDark", true);
  }

  [Browsable(false)]
  public Brush LabelBackgroundResolved
  {
    get => ThemedColorConverter.Convert(this.LabelBackground) ?? Brushes.Transparent;
  }

  [DisplayName("Editor-Schriftfarbe")]
  [CategoryAttribute("Darstellung")]
  [DescriptionAttribute("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
  [PropertyEditor("SelectColorTemplate")]
  public Brush EditorForeground
  {
    get => this._EditorForeGround;
    set
    {
      this._EditorForeGround = value;
      this.Changed(nameof (EditorForeground));
    }
  }

  [Browsable(false)]
  [DisplayName("Editor-Hintergrundfarbe")]
  [CategoryAttribute("Darstellung")]
  [DescriptionAttribute("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
  [PropertyEditor("SelectColorTemplate")]
  public Brush EditorBackground
  {
    get => this._EditorBackground;
    set
    {
      this._EditorBackground = value;
      this.Changed(nameof (EditorBackground));
    }
  }

  [Browsable(false)]
  [DisplayName("Editor-Rahmenfarbe")]
  [CategoryAttribute("Darstellung")]
  [DescriptionAttribute("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
  [PropertyEditor("SelectColorTemplate")]
  public Brush EditorBorderBrush
  {
    get => this._EditorBorderBrush;
    set
    {
      this._EditorBorderBrush = value;
      this.Changed(nameof (EditorBorderBrush));
    }
  }

  [DisplayName("Bezeichnung-Schriftfarbe")]
  [CategoryAttribute("Darstellung")]
  [DescriptionAttribute("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
  [PropertyEditor("SelectColorTemplate")]
  public Brush LabelForeground
  {
    get => this._LabelForeground;
    set
    {
      this._LabelForeground = value;
      this.Changed(nameof (LabelForeground));
    }
  }

  [Browsable(false)]
  [DisplayName("Bezeichnung-Hintergrundfarbe")]
  [CategoryAttribute("Darstellung")]
  [DescriptionAttribute("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
  [PropertyEditor("SelectColorTemplate")]
  public Brush LabelBackground
  {
    get => this._LabelBackground;
    set
    {
      this._LabelBackground = value;
      this.Changed(nameof (LabelBackground));
    }
  }

  [XmlIgnore]
  [Browsable(false)]
  public RelayCommand<FileToolEntry> EditCommand { get; set; }

  [XmlIgnore]
  [Browsable(false)]
  public RelayCommand<string> FileAddCommand { get; set; }

  [XmlIgnore]
  [Browsable(false)]
  public RelayCommand<FileToolEntry> OpenCommand { get; set; }

  [XmlIgnore]
  [Browsable(false)]
  public RelayCommand<FileToolEntry> RemoveCommand { get; set; }

  private bool EditCommandCanExecute(FileToolEntry FileEntry)
  {
    // Editing is allowed in design mode regardless of CanEdit; outside it CanEdit must be set.
    // Only entries marked IsDefaultItem qualify.
    return ((this.AssociatedPage?.IsInDesignMode ?? false) || this.CanEdit) && !this.IsEditing && FileEntry.IsDefaultItem;
  }

  private void EditCommandExecuted(FileToolEntry FileEntry) => this.StartEdit(FileEntry);

  private bool AddCommandCanExecute(string Param)
  {
    // A null MaxLength counts as int.MaxValue, so there is no limit; with MaxLength 3 and three
    // entries adding is disabled.
    return this.FileList.Count < this.MaxLength.GetValueOrDefault(int.MaxValue) && !this.IsAdding && !this.IsReadOnly;
  }
  private void AddCommandExecuted(string Param)
  {
    // The parameter string "Library" selects the library picker; any other value, including null,
    // opens the local file dialog.
    this.StartAdd(Param == "Library");
  }

  private bool OpenCommandCanExecute(FileToolEntry Arg)
  {
    // True only for a non-null entry with a positive ID, so entries with ID 0 cannot be opened.
    int? id = Arg?.ID;
    int num = 0;
    return id.GetValueOrDefault() > num & id.HasValue;
  }

  private void OpenCommandExecuted(FileToolEntry FileEntry) => this.StartOpen(FileEntry);

  private bool RemoveCommandCanExecute(FileToolEntry FileEntry)
  {
    bool? isInDesignMode = this.AssociatedPage?.IsInDesignMode;
    // Equivalent to (design mode or CanRemove) and not read-only; with no associated page the
    // design-mode part counts as false, leaving CanRemove to decide.
    return ((isInDesignMode.GetValueOrDefault() ? 1 : (this.CanRemove ? 1 : 0)) & (this.IsReadOnly ? 0 : 1)) != 0;
  }

  private void RemoveCommandExecuted(FileToolEntry FileEntry) => this.StartRemove(FileEntry);

  private void StartEdit(FileToolEntry FileEntry)
  {
    IDialogService dialogService = this.GetDialogService("EditDialog", "FilesToolEditTemplate");
    // The dialog edits a copy, so cancelling leaves the listed entry unchanged; only Name and
    // Description are copied back on OK.
    FileToolEntry fileToolEntry = new FileToolEntry(FileEntry);
    MessageResult result = (MessageResult) dialogService.ShowDialog((IEnumerable<UICommand>) new UICommand[2]
    {
      this.EditOkDialogCommand,
      this.EditCancelDialogCommand
    }, "Dokumentbeschreibung bearbeiten", (object) fileToolEntry).Id;
    if (result != MessageResult.OK)
      return;
    FileEntry.Name = fileToolEntry.Name;
    FileEntry.Description = fileToolEntry.Description;
    // Pushes the new name and description onto the library's file object before the page is told
    // about the change.
    this.UpdateFile(FileEntry);
    this.AssociatedPage.NotifyForToolChanges();
  }

  private IDialogService GetDialogService(string DialogServiceKey, string DialogTemplateKey)
  {
    // The resource dictionary is loaded once and kept in the static field for all instances.
    if (FilesTool.DialogTemplates == null)
      FilesTool.DialogTemplates = new ResourceDictionary()
      {
        Source = new Uri("/Priletra.life;component/Configurator/Tools/Resources/DialogTemplates.xaml", UriKind.RelativeOrAbsolute)
      };
    DialogService dialogService = (DialogService) this.AssociatedPage.GetDialogService(DialogServiceKey);
    // A missing dialog service on the page's view is raised as an ArgumentNullException naming the
    // key and the view type.
    if (dialogService == null)
      throw new ArgumentNullException(nameof (DialogServiceKey), $"The Dialogservice with key {DialogServiceKey} not found on view {this.AssociatedPage.View.GetType().Name}.");
    // The dialog service gets whichever template the caller's key selects before it is shown.
    dialogService.ViewTemplate = (DataTemplate) FilesTool.DialogTemplates[(object) DialogTemplateKey];
    return dialogService;
  }

  private void StartAdd(bool FromLibrary)
  {
    // Needed on both paths: the local branch asks the library for its file-type filter.
    this.InitializeLibrary();
    if (FromLibrary)
    {
      // A null result means nothing was chosen, and the method returns without change.
      object obj = Dialog.ShowFileDialog();
      if (obj != null)
      {
        if (obj is OnlineDirectoryEntryFile file)
        {
          if (this.CopyOnlineFiles)
          {
            // The copy is made in FieldFolder, which is only set by InitializeFolders, so it is
            // called first.
            this.InitializeFolders();
            this.AddFileEntry((OnlineDirectoryEntryFile) file.Copy(this.FieldFolder), 0);
            return;
          }
          // Without CopyOnlineFiles the entry points at the chosen library file itself rather than
          // a copy.
          this.AddFileEntry(file);
          return;
        }
        // Reached for any selection that is not an online library file.
        Msg.Show("Dateiliste", "Auswahl unzulässig", "Es können ausschließlich Dokumente hinzugefügt werden, die in einer Online-Bibliothek gespeichert wurden. Lokal abgelegte Dateien können nicht verwendet werden.<br /><br/>Der Vorgang wird abgebrochen.");
        return;
      }
    }
    else
    {
      using (CommonOpenFileDialog dlg = new CommonOpenFileDialog()
      {
        Title = "Dokument zur \"" + this.FieldName + "\" hinzufügen",
        Multiselect = true,
        EnsureFileExists = true,
        EnsurePathExists = true,
        InitialDirectory = FileSystemManager.EnsurePath(App.Settings.LastOpenFilePath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
      })
      {
        FilesTool.AddCommonDialogFilters(dlg, FilesTool.Library.GetDialogFilter("Alle erlaubten Dateitypen", "Alle Dateien"));
        if (dlg.ShowDialog() != CommonFileDialogResult.Ok)
          return;
        // Each selected file is uploaded separately, and the remembered folder is updated per
        // file, so it ends as the folder of the last one.
        foreach (string fileName in dlg.FileNames)
        {
          App.Settings.LastOpenFolderPath = new FileInfo(fileName).DirectoryName;
          this.AddFile(fileName);
        }
      }
    }
  }

  private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string filter)
  {
    // An empty or whitespace filter adds no filters and leaves the dialog's default.
    if (string.IsNullOrWhiteSpace(filter))
      return;
    // The filter is read as label|pattern pairs: "Alle Dateien|*.*" splits into two parts and
    // yields one filter; a trailing unpaired part is ignored by the index + 1 bound.
    string[] strArray = filter.Split('|');
    for (int index = 0; index + 1 < strArray.Length; index += 2)
      dlg.Filters.Add(new CommonFileDialogFilter(strArray[index], strArray[index + 1]));
  }

  private void AddFile(string Filename)
  {
    // Sets FieldFolder, which the upload below writes into.
    this.InitializeFolders();
    UIViewModelBase.Log.Info("PageConfig: File add in design mode started. Filename: " + Filename);
    FileInfo fileInfo = new FileInfo(Filename);
    // The document type ID is looked up from the file extension, e.g. ".pdf", and passed along
    // with the upload.
    int internalId = FilesTool.Library.GetDokumententypId(fileInfo.Extension, null).First;
    DirectoryEntryFile file = this.FieldFolder.AddFile(Filename, new int?(internalId));
    this.AddFileEntry((OnlineDirectoryEntryFile) file);
  }

  private void AddFileEntry(OnlineDirectoryEntryFile internalFile, int FileId = 0)
  {
    FileToolEntry fileToolEntry = new FileToolEntry()
    {
      IsDefaultItem = false
    };
    // A missing file or a file without an ID becomes a placeholder entry carrying FileId, so an ID
    // that no longer resolves stays visible in the list.
    if (internalFile == null || !internalFile.ID.HasValue)
    {
      fileToolEntry.ID = FileId;
      fileToolEntry.Name = "Defekter Dateibezug";
      fileToolEntry.Description = $"Die Datei mit der ID {FileId} wurde in der Bibliothek nicht gefunden.";
    }
    else
    {
      fileToolEntry.ID = internalFile.ID.Value;
      fileToolEntry.Name = internalFile.Bezeichnung;
      fileToolEntry.Description = internalFile.Beschreibung;
    }
    this.FileList.Add(fileToolEntry);
    this.ValidateFileList();
    this.AssociatedPage?.NotifyForToolChanges();
    // Skipped when there is no page or it is in design mode; otherwise the new entry's ID is
    // written into Value.
    if (this.AssociatedPage?.IsInDesignMode != false)
      return;
    this.UpdateFileIDs();
  }

  private void UpdateFile(FileToolEntry Entry)
  {
    this.InitializeFolders();
    // Throws FileNotFoundException when the entry's ID is not in the library, e.g. for a
    // broken-reference placeholder.
    OnlineDirectoryEntryFile byId = FilesTool.Library.GetFileByID(Entry.ID, false);
    if (byId == null)
      throw new FileNotFoundException($"Das Dokument mit der ID {Entry.ID} wurde nicht in der Bibliothek gefunden.");
    byId.Bezeichnung = Entry.Name;
    byId.Beschreibung = Entry.Description;
  }

  private void RemoveFileEntry(FileToolEntry Entry)
  {
    this.FileList.Remove(Entry);
    this.ValidateFileList();
    this.AssociatedPage?.NotifyForToolChanges();
    // As in AddFileEntry, Value is rewritten only when a page is present and not in design mode.
    if (this.AssociatedPage?.IsInDesignMode != false)
      return;
    this.UpdateFileIDs();
  }

  private void UpdateFileIDs()
  {
    // The flag makes the Value setter skip UpdateFileList, since the list is already the source of
    // these IDs.
    this.IsUpdatingFileIDs = true;
    if (!this.AssociatedPage.IsInDesignMode)
      this.Value = (object) string.Join(";", this.FileList.Select<FileToolEntry, int>(x => x.ID).ToArray<int>());
    this.IsUpdatingFileIDs = false;
  }

  private void UpdateFileList()
  {
    if (this.IsUpdatingFileList)
      return;
    // In design mode the list reflects DefaultValue, otherwise Value.
    object obj = this.AssociatedPage.IsInDesignMode ? this.DefaultValue : this.Value;
    if (string.IsNullOrEmpty(obj?.ToString()))
    {
      // With no IDs, every non-default entry is removed, while default items stay.
      foreach (FileToolEntry fileToolEntry in this.FileList.Where<FileToolEntry>(x => !x.IsDefaultItem).ToArray<FileToolEntry>())
        this.FileList.Remove(fileToolEntry);
    }
    else
    {
      this.InitializeFolders();
      this.IsUpdatingFileList = true;
      // Semicolons take precedence, and a comma is used only when none is present, e.g. "3;8" and
      // "3,8" both give 3 and 8. Each part goes through int.Parse, so a non-numeric part throws a
      // FormatException.
      string[] FileIDs = obj.ToString().Contains(";") ? obj.ToString().Split(';') : obj.ToString().Split(',');
      // Non-default entries whose ID is not in the string are dropped first, e.g. a list with 3
      // and 5 and the string "3;8" drops 5.
      foreach (FileToolEntry fileToolEntry in this.FileList.Where<FileToolEntry>(x => !x.IsDefaultItem && !FileIDs.Any<string>(fileId => int.Parse(fileId) == x.ID)).ToArray<FileToolEntry>())
        this.FileList.Remove(fileToolEntry);
      foreach (string FileId in FileIDs)
      {
        // Each ID not yet listed is then looked up and appended, e.g. 8 above, while existing
        // entries keep their position. Outside design mode each AddFileEntry call rewrites Value
        // from the list, so Value ends in list order.
        if (!this.FileList.Any<FileToolEntry>(f => f.ID == int.Parse(FileId)))
        {
          OnlineDirectoryEntryFile standaloneFileById = OnlineDokumentenBibliothek.GetStandaloneFileByID(int.Parse(FileId));
          if (standaloneFileById == null)
            this.AddFileEntry((OnlineDirectoryEntryFile) null, int.Parse(FileId));
          else
            this.AddFileEntry(standaloneFileById);
        }
      }
      this.ValidateFileList();
      this.IsUpdatingFileList = false;
    }
  }

  internal void UpdateEntireDirectoryFileList()
  {
    if (this.IsUpdatingFileList)
      return;
    this.InitializeFolders();
    this.IsUpdatingFileList = true;
    // Adds every online file in this field's folder that has no entry with the same ID yet;
    // existing entries are never removed here.
    foreach (OnlineDirectoryEntryFile LibFile in this.FieldFolder.GetFileList(true).OfType<OnlineDirectoryEntryFile>())
    {
      if (!this.FileList.Any<FileToolEntry>(f =>
      {
        int id = f.ID;
        int? nullable = LibFile.ID;
        int valueOrDefault = nullable.GetValueOrDefault();
        // A library file with a null ID matches no entry, so it is added again on each call as a
        // placeholder with ID 0.
        return id == valueOrDefault & nullable.HasValue;
      }))
        this.AddFileEntry(LibFile);
    }
    this.ValidateFileList();
    this.IsUpdatingFileList = false;
  }

  private void StartOpen(FileToolEntry FileEntry)
  {
    // The wait cursor is reset even if the lookup or Open throws, and a missing file is not
    // opened.
    Mouse.OverrideCursor = Cursors.Wait;
    try
    {
      this.InitializeLibrary();
      FilesTool.Library.GetFileByID(FileEntry.ID, false)?.Open();
    }
    finally
    {
      Mouse.OverrideCursor = (Cursor) null;
    }
  }

  public Stream GetStream(FileToolEntry FileEntry)
  {
    // Goes through GetFileEntry, so the same wait cursor and library setup apply before the stream
    // is taken.
    return this.GetFileEntry(FileEntry).GetStream();
  }

  public OnlineDirectoryEntryFile GetFileEntry(FileToolEntry FileEntry)
  {
    // Shows the wait cursor during the lookup and resets it once the lookup returns or throws.
    Mouse.OverrideCursor = Cursors.Wait;
    this.InitializeLibrary();
    try
    {
      return FilesTool.Library.GetFileByID(FileEntry.ID, false);
    }
    finally
    {
      Mouse.OverrideCursor = (Cursor) null;
    }
  }

  private void StartRemove(FileToolEntry FileEntry)
  {
    bool flag1 = false;
    OnlineDirectoryEntryFile byId = null;
    // Only positive IDs are looked up; entries with ID 0 or less are only removed from the list.
    if (FileEntry.ID > 0)
    {
      this.InitializeLibrary();
      byId = OnlineDokumentenBibliothek.GetStandaloneFileByID(FileEntry.ID);
      // The file is deleted from the library only when it belongs to this library's category;
      // files from other categories are only unlinked.
      flag1 = byId != null && byId._KatID == FilesTool.Library.KategorieID;
    }
    // The prompt says whether the document will also be deleted and defaults to No; any answer
    // other than Yes leaves everything unchanged.
    if (Msg.Show(this.AssociatedPage?.RibbonTitle ?? "Dokumente", "Dokument entfernen", $"Möchten Sie das Dokument \"{FileEntry.Name}\" wirklich entfernen?<br/><br/><b>Das Dokument wird {(flag1 ? "auch" : "nicht")} aus der Bibliothek gelöscht.</b><br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
      return;
    Mouse.OverrideCursor = Cursors.Wait;
    if (byId != null & flag1)
    {
      UIViewModelBase.Log.Info($"PageConfig: File removal and deletion File ID {FileEntry.ID}");
      FilesTool.Library.Delete(byId);
    }
    else
      UIViewModelBase.Log.Info($"PageConfig: File removal without deletion. File ID {FileEntry.ID}");
    // The entry is removed in both cases, which also rewrites Value when the page is not in design
    // mode.
    this.RemoveFileEntry(FileEntry);
    Mouse.OverrideCursor = (Cursor) null;
  }

  [XmlIgnore]
  [Browsable(false)]
  public bool CopyOnlineFiles { get; set; }

  [XmlIgnore]
  [Browsable(false)]
  public string ChildDirectoryName { get; set; }

  [Browsable(false)]
  public string CustomerDbCnString { get; set; }

  private void InitializeLibrary()
  {
    // A per-tool customer connection string takes precedence over the application's default
    // connection.
    System.Security.SecureString CnString = this.CustomerDbCnString != null ? this.CustomerDbCnString.ToSecure() : MainModule.DbConnectionString;
    // The shared library is rebuilt when it is missing or when this tool's context prefix,
    // category name or connection string differs; the connection string is compared by reference,
    // not by content.
    if (FilesTool.Library == null || FilesTool.Library.ContextPrefix != this.ContextPrefix || FilesTool.Library.KategorieBezeichnung != this.CategoryName || (object) FilesTool.Library.dbConnectionString != (object) CnString)
    {
      FilesTool.Library = new OnlineDokumentenBibliothek(this.ContextPrefix, CnString, this.CategoryName, this.InterneBibliotheksart);
      FilesTool.Library.CheckContext = false;
      FilesTool.RootDirectory = FilesTool.Library.DirectoryRootTreeNode;
    }
  }

  private void InitializeFolders()
  {
    this.EnsureChildDirectoryName();
    this.InitializeLibrary();
    // Produces RootDirectory / ChildDirectoryName / tool ID, so each field of each page uploads
    // into its own folder.
    this.PageFolder = FilesTool.RootDirectory.GetOrCreateChildDirectory(this.ChildDirectoryName);
    this.FieldFolder = this.PageFolder.GetOrCreateChildDirectory(this.ID);
  }

  private void EnsureChildDirectoryName()
  {
    // An empty name falls back to the page's TableID; once set, the name is kept by later calls.
    if (!string.IsNullOrEmpty(this.ChildDirectoryName))
      return;
    this.ChildDirectoryName = this.AssociatedPage.TableID;
  }

  public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
  {
    // The field name doubles as the initial caption.
    return new FilesTool()
    {
      FieldName = FieldName,
      Caption = FieldName,
      Parent = Parent
    };
  }

  public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
  {
    // One text token per entry, built from each entry's ToString, in list order.
    return this.createToken(new ListToken<TextToken>(Tokenizer, this.FileList.Select<FileToolEntry, TextToken>(x => new TextToken(x.ToString())).ToArray<TextToken>()), null);
  }

    private void ValidateFileList()
  {
    // Only raises change notifications; the bound UI then re-reads ValidationError and
    // ValidationErrorVisibility, which compute the result on demand.
    this.Changed("ValidationError");
    this.Changed("ValidationErrorVisibility");
  }

  private bool FileListIsTooShort()
  {
    // A null MinLength counts as 0, so the list is never too short; with MinLength 2 and one entry
    // it is too short.
    return this.MinLength.GetValueOrDefault() > this.FileList.Count;
  }

  private bool FileListIsTooLong()
  {
    // A null MaxLength counts as int.MaxValue, so there is no upper bound.
    return this.MaxLength.GetValueOrDefault(int.MaxValue) < this.FileList.Count;
  }

  /// <summary>
  /// Used by HasValidationError and through it by both the visibility and the error object.
  /// </summary>
  public bool DoValidate() => !this.FileListIsTooShort() && !this.FileListIsTooLong();

  [XmlIgnore]
  [Browsable(false)]
  public Visibility ValidationErrorVisibility => this.HasValidationError.ToVisibility();

  [XmlIgnore]
  [Browsable(false)]
  public InvalidValueBehavior InvalidValueBehavior => InvalidValueBehavior.WaitForValidValue;

  [XmlIgnore]
  [Browsable(false)]
  public bool HasValidationError => !this.DoValidate();

  [XmlIgnore]
  [Browsable(false)]
  public BaseValidationError ValidationError
  {
    get
    {
      // When both limits fail, as with MinLength 5, MaxLength 2 and three entries, the minimum
      // message is shown because it is checked first.
      return !this.HasValidationError ? (BaseValidationError) null : new BaseValidationError((object) (this.FileListIsTooShort() ? $"Es müssen mindestens {this.MinLength} Dokumente vorhanden sein." : $"Es dürfen maximal {this.MaxLength} Dokumente vorhanden sein."));
    }
  }
}
