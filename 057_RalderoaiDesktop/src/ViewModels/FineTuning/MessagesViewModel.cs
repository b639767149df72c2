/*
 * View model for one conversation example, holding its category and a collection of message view
 * models built from the model's messages. WriteValues pushes each message's edits into its model
 * before rebuilding the model's list from them.
 */
using Raldero.ai.core.Models.FineTuning;
using Raldero.Components.BaseClasses;

using System.Collections.ObjectModel;

namespace Raldero.ai.Desktop.ViewModels.FineTuning;

public class MessagesViewModel(MessagesModel item) : SingleDataItemViewModel<MessagesModel>(item)
{
  /// <summary>
  /// Gets or sets the Category property
  /// </summary>
  public string? Category
  {
    get => GetValue<string?>();
    set => SetValue(value);
  }
 
  /// <summary>
  /// Gets or sets the Messages property
  /// </summary>
  public ObservableCollection<ChatMessageViewModel> Messages
  {
    get => GetValue<ObservableCollection<ChatMessageViewModel>>();
    set => SetValue(value);
  }

  public override void ReadValues(MessagesModel item)
  {
    Category = item.Category;
    // Each read builds a new collection of wrappers around the model's messages and replaces any
    // earlier collection.
    Messages = new ObservableCollection<ChatMessageViewModel>(item.Messages.Select(x => new ChatMessageViewModel(x)));
  }

  public override void WriteValues(MessagesModel item)
  {
    item.Category = Category;
    foreach (var message in Messages)
    {
      message.AcceptValues();
    }
    
    // Replaces the model's list, so messages removed in the view drop out of the model and added
    // ones join it in view order.
    item.Messages = Messages.Select(x => x.OriginalItem).ToList();
  }
}
