/*
 * Dialog model that edits a MessagesViewModel's message list in place. Add appends an empty
 * ChatMessageViewModel and Delete removes the given one directly from Data.Messages, so the caller
 * must accept or restore the values afterwards.
 */
using Raldero.ai.core.Models.FineTuning;
using Raldero.Components.Commands;


namespace Raldero.ai.Desktop.ViewModels.FineTuning;

internal class MessagesEditViewModel
{
  public MessagesEditViewModel(MessagesViewModel data)
  {
    Data = data;

    AddCommand = new RelayCommand(AddCommandExecuted);
    // Delete is enabled only when a message is passed.
    DeleteCommand = new RelayCommand<ChatMessageViewModel>(DeleteCommandExecuted, x => x is not null);
  }

  public MessagesViewModel Data { get; set; }

  public RelayCommand AddCommand { get; }
  public void AddCommandExecuted(object? parameter)
  {
    Data.Messages.Add(new ChatMessageViewModel(new ChatMessageModel()));
  }

  public RelayCommand<ChatMessageViewModel> DeleteCommand { get; }
  public void DeleteCommandExecuted(ChatMessageViewModel parameter)
  {
    Data.Messages.Remove(parameter);
  }
}
