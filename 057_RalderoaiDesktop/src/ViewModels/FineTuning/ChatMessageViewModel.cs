using OpenAI.Chat;
using Raldero.ai.core.Models.FineTuning;
using Raldero.Components.BaseClasses;

namespace Raldero.ai.Desktop.ViewModels.FineTuning;

public class ChatMessageViewModel(ChatMessageModel item) : SingleDataItemViewModel<ChatMessageModel>(item)
{
  /// <summary>
  /// Gets or sets the Role property
  /// </summary>
  public ChatMessageRole Role
  {
    get => GetValue<ChatMessageRole>();
    set => SetValue(value);
  }

  /// <summary>
  /// Gets or sets the Content property
  /// </summary>
  public string? Content
  {
    get => GetValue<string?>();
    set => SetValue(value);
  }

  /// <summary>
  /// Copies the model's role and content into the bindable properties, so edits stay on the view
  /// model until WriteValues pushes them back.
  /// </summary>
  public override void ReadValues(ChatMessageModel item)
  {
    Role = item.Role;
    Content = item.Content;
  }

  public override void WriteValues(ChatMessageModel item)
  {
    item.Role = Role;
    item.Content = Content;
  }
}
