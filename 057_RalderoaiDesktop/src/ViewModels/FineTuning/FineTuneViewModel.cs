/*
 * Maintains the fine-tuning conversation examples grouped into categories, saves them as indented
 * JSON to a config file, and converts them to and from JSONL with one conversation per line and
 * lowercase role names. Items holds one CategoryViewModel per distinct category, and each owns its
 * MessagesViewModel entries. The add, duplicate, edit and delete commands change these groups and
 * then request a save. Edits go through a modal dialog on a MessagesEditViewModel: OK accepts the
 * values and may move the entry to another category, while Cancel restores an existing entry.
 * SaveData serializes each entry's OriginalItem rather than the view-model properties.
 */
using Microsoft.Win32;
using Raldero.ai.core.Models.FineTuning;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;

using Raldero.Infrastructure.Messages;
using OpenAI.Chat;

using System.Collections.ObjectModel;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using DevExpress.Mvvm;

namespace Raldero.ai.Desktop.ViewModels.FineTuning;

public class FineTuneViewModel : ListDataItemsViewModel<CategoryViewModel>
{
  /// <summary>
  /// Full path of the JSON file that LoadData reads and SaveData overwrites; it is fixed at
  /// construction.
  /// </summary>
  private readonly string ConfigFile;

  public FineTuneViewModel()
  {
    // The path is cut at the first "Priletra.life" in the base directory; if that text is absent,
    // IndexOf returns -1 and Substring throws, so construction fails.
    ConfigFile = Path.Combine(AppContext.BaseDirectory.Substring(0, AppContext.BaseDirectory.IndexOf("Priletra.life")),"Shared", "Libraries", "Priletra.ai.Desktop", "Config", "FineTuneConfig.json");
     
    // The bool parameter picks the direction: true imports a JSONL file and false exports one.
    ImportExportCommand = new RelayCommand<bool>(ImportExportCommandExecuted);
    // These entry commands are enabled only when the parameter is a MessagesViewModel, so a null
    // selection disables them.
    AddCommand = new RelayCommand<MessagesViewModel>(AddCommandExecuted, x => x is not null);
    DuplicateCommand = new RelayCommand<MessagesViewModel>(DuplicateCommandExecuted, x => x is not null);
    EditCommand = new RelayCommand<MessagesViewModel>(EditCommandExecuted, x => x is not null);
    DeleteCommand = new RelayCommand<MessagesViewModel>(DeleteCommandExecuted, x => x is not null);
  }

  public RelayCommand<bool> ImportExportCommand { get; }
  public void ImportExportCommandExecuted(bool isImport)
  {
    if (isImport)
    {
      StartImportJsonl();
      return;
    }

    StartExportJsonl();
  }

  public RelayCommand<MessagesViewModel> AddCommand { get; }
  public void AddCommandExecuted(MessagesViewModel parameter)
  {
    // The parameter supplies only its category; the new entry is seeded by InitDefaults in
    // StartAdd.
    StartAdd(parameter.Category);
  }

  public RelayCommand<MessagesViewModel> DuplicateCommand { get; }
  public void DuplicateCommandExecuted(MessagesViewModel parameter)
  {
    // The template's messages are copied into new ChatMessageModels, so editing the duplicate
    // never changes the template.
    StartAdd(parameter.Category, parameter);
  }

  public RelayCommand<MessagesViewModel> EditCommand { get; }
  public void EditCommandExecuted(MessagesViewModel parameter)
  {
    StartEdit(parameter);
  }

  public RelayCommand<MessagesViewModel> DeleteCommand { get; }
  public void DeleteCommandExecuted(MessagesViewModel parameter)
  {
    // Looks the group up by category value; no match returns without saving, and SingleOrDefault
    // throws if two groups share the category.
    var sourceCategory = Items.SingleOrDefault(x => x.Category == parameter.Category);
    if (sourceCategory is null)
    {
      return;
    }
    sourceCategory.Messages.Remove(parameter);

    // Empty groups are dropped so that no category remains without entries.
    if (!sourceCategory.Messages.Any())
    {
      Items.Remove(sourceCategory);
    }
    RequestSaveData(new SaveEventMessage());
  }

  /// <summary>
  /// A null template gives a fresh entry seeded by InitDefaults; otherwise the template's messages
  /// are copied. The new entry joins Items only if the dialog returns OK.
  /// </summary>
  private void StartAdd(string? category, MessagesViewModel? template = null)
  {
    var model = new MessagesModel() { Category = category };
    if (template is not null)
    {
      foreach (var message in template.Messages)
      {
        model.Messages.Add(new ChatMessageModel() { Role = message.Role, Content = message.Content });
      }
    }
    else
    { 
      model.InitDefaults();
    }

    var item = new MessagesViewModel(model);
    EditByDialog(item, true);
  }

  private void StartEdit(MessagesViewModel item)
  {
    EditByDialog(item, false);
  }

  private void EditByDialog(MessagesViewModel item, bool isAdd)
  {
    // Captured before the dialog because the dialog can change Category, and the old value is
    // needed to find the group that currently holds the entry.
    var prevCat = item.Category;
    var edit = new MessagesEditViewModel(item);
    var md = DialogService.ShowDialog(MessageButton.OKCancel, isAdd ? "Hinzufügen" : "Bearbeiten", edit);
    if (md == MessageResult.OK)
    {
      // Commits the dialog edits; for a new entry this runs before AddItemToCategory, so the entry
      // is grouped by its edited category.
      item.AcceptValues();
      if (isAdd)
      {
        AddItemToCategory(item);
      }
      else 
      {
        if (item.Category != prevCat)
        {
          // Single is used because an existing entry must sit in exactly one group under its
          // previous category; otherwise it throws.
          var sourceCategory = Items.Single(x => x.Category == prevCat);
          sourceCategory.Messages.Remove(item);

          if (!sourceCategory.Messages.Any())
          {
            Items.Remove(sourceCategory);
          }
          
          AddItemToCategory(item);
        }
      }
      RequestSaveData(new SaveEventMessage());
    }
    else
    {
      // A new entry was never added, so Cancel simply discards it; an existing entry was edited in
      // place and must be reverted.
      if (!isAdd)
      {
        item.RestoreOriginalValues();
      }
    }
  }

  private void AddItemToCategory(MessagesViewModel item)
  {
    // Reuses the group with the same category or creates one and appends it. For example, moving
    // an entry to category X when no X group exists creates X at the end of Items.
    var category = Items.SingleOrDefault(x => x.Category == item.Category);
    if (category is null)
    {
      category = new CategoryViewModel(this)
      {
        Category = item.Category
      };

      Items.Add(category);
    }
    category.Messages.Add(item);
  }

  private void StartImportJsonl()
  {
    var dialog = new OpenFileDialog
    {
      Filter = "JSONL files (*.jsonl)|*.jsonl|All files (*.*)|*.*"
    };

    if (dialog.ShowDialog() == true)
    {
      ImportJsonl(dialog.FileName);
    }
  }

  private void StartExportJsonl()
  {
    var dialog = new SaveFileDialog
    {
      FileName = "Raldero-FineTuning.jsonl",
      Filter = "JSONL files (*.jsonl)|*.jsonl|All files (*.*)|*.*"
    };

    if (dialog.ShowDialog() == true)
    {
      ExportJsonl(dialog.FileName);
    }
  }

  private void ImportJsonl(string filePath)
  {
    #region new category

    // Imported entries always go into the IMPORT group. A new group is created only in memory here
    // and added after parsing, so a line that throws leaves Items unchanged.
    var importCatName = "IMPORT";
    var importCategory = Items.SingleOrDefault(x => x.Category == importCatName);
    if (importCategory is null)
    {
      importCategory = new CategoryViewModel(this) { Category = importCatName };
    }

    #endregion

    //Lade den Inhalt der JSONL-Datei zeilenweise
    var options = new JsonSerializerOptions
    {
      PropertyNameCaseInsensitive = true,
      WriteIndented = false
    };

    // Each line is parsed on its own; a line that deserializes to null is skipped, and property
    // names bind case-insensitively, so Role and role both match.
    var lines = File.ReadAllLines(filePath);
    var imported = new List<MessagesViewModel>();

    foreach (var line in lines)
    {
      // Deserialisiere jede Zeile in ein Model
      var exportmessage = JsonSerializer.Deserialize<ExportMessagesModel>(line, options);

      if (exportmessage is not null)
      {
        var messagesModel = new MessagesModel() { Category = importCatName };
        foreach (var exportchatMessage in exportmessage.Messages)
        {
          var chatMessageModel = new ChatMessageModel
          {
            Role = GetRoleFromString(exportchatMessage.Role),
            Content = exportchatMessage.Content
          };
          messagesModel.Messages.Add(chatMessageModel);
        }
        imported.Add(new MessagesViewModel(messagesModel));
      }
    }

    foreach (var importedItem in imported)
    {
      importCategory.Messages.Add(importedItem);
    }

    // The group is appended only if it was just created; an existing IMPORT group is extended in
    // place.
    if (!Items.Contains(importCategory))
    {
      Items.Add(importCategory);
    }

    Msg.ShowSuccess("KI-Optimierung", "Vorgang abgeschlossen","Der Import war erfolgreich.");
  
    RequestSaveData(new SaveEventMessage());
  }

  private void ExportJsonl(string filePath)
  {
    var exportDataModel =  new List<ExportMessagesModel>();
    // Flattens all groups. Categories are not written, so re-importing the file puts every entry
    // into IMPORT.
    var groups = Items.SelectMany(x => x.Messages);

    foreach (var x in groups)
    {
      var item = new ExportMessagesModel();
      foreach (var chatMessageModel in x.Messages)
      {
        var chatMessage = new ExportChatMessageModel()
        {
          Content = chatMessageModel.Content
        };
        chatMessage.Role = GetStringRole(chatMessageModel.Role);
        item.Messages.Add(chatMessage);
      }
      exportDataModel.Add(item);
    }

    // The target file is overwritten, not appended to.
    using var writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8);
    var options = new JsonSerializerOptions
    {
      PropertyNamingPolicy = JsonNamingPolicy.CamelCase, // OpenAI erwartet camelCase
      WriteIndented = false, // Eine Zeile pro Eintrag
      Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping // Erlaube Unicode-Zeichen
    };

    foreach (var item in exportDataModel)
    {
      var jsonLine = JsonSerializer.Serialize(item, options);
      writer.WriteLine(jsonLine);
    }

    Msg.ShowSuccess("KI-Optimierung", "Vorgang abgeschlossen", "Der Export war erfolgreich.");
  }

  /// <summary>
  /// Produces the same lowercase names that GetRoleFromString accepts, so export and import
  /// round-trip; any other role throws.
  /// </summary>
  private string GetStringRole(ChatMessageRole chatMsgRole)
  {
    switch (chatMsgRole)
    {
      case ChatMessageRole.System: return "system";
      case ChatMessageRole.User: return "user";
      case ChatMessageRole.Assistant: return "assistant";
      case ChatMessageRole.Tool: return "tool";
      case ChatMessageRole.Function: return "function";
      default:
        throw new ArgumentOutOfRangeException(nameof(chatMsgRole), chatMsgRole, null);
    }
  }

  private ChatMessageRole GetRoleFromString(string chatMsgRole)
  {
    switch (chatMsgRole)
    {
      case "system": return ChatMessageRole.System; 
      case "user": return ChatMessageRole.User; 
      case "assistant": return ChatMessageRole.Assistant;
      case "tool": return ChatMessageRole.Tool; 
      case "function": return ChatMessageRole.Function;
      default: throw new ArgumentOutOfRangeException(nameof(chatMsgRole), chatMsgRole, null);
    }
  }

  public override void LoadData(LoadEventMessage parameter)
  {
    // Without a config file, Items is left as it is.
    if (!File.Exists(ConfigFile))
    {
      return;
    }

    var json = File.ReadAllText(ConfigFile);

    var model = JsonSerializer.Deserialize<MessagesListModel>(json) ??
                new MessagesListModel();

    // Entries are grouped by Category in first-appearance order, and each group becomes one
    // CategoryViewModel; the previous collection is replaced.
    Items = new ObservableCollection<CategoryViewModel>(model.Data!
      .GroupBy(x => x.Category)
      .Select(x => new CategoryViewModel(this, x.Key, x.ToArray())));   
  }

  /// <summary>
  /// Load and save requests are always accepted.
  /// </summary>
  public override bool LoadDataRequested(LoadEventMessage data)
  {
    return true;
  }

  public override bool SaveDataRequested(SaveEventMessage data)
  {
    return true;
  }
 
  public override bool SaveData(SaveEventMessage data)
  {
    // Flattens the groups back into one list in group order; LoadData regroups it by category.
    var items = Items.SelectMany(x => x.Messages);
    var model = new MessagesListModel
    {
      Data = items.Select(x => x.OriginalItem).ToList()
    };

    var options = new JsonSerializerOptions
    {
      WriteIndented = true,
      Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    var json = JsonSerializer.Serialize(model, options);
    File.WriteAllText(ConfigFile, json);

    return true;
  }
}
