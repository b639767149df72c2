// Raldero.ai.core fine-tuning models that no part holds, written from their callers in 057
// (FineTuneViewModel config file and JSONL import/export in the OpenAI chat format).
using OpenAI.Chat;

namespace Raldero.ai.core.Models.FineTuning;

public class ChatMessageModel
{
    public ChatMessageRole Role { get; set; }
    public string? Content { get; set; }
}

public class MessagesModel
{
    public string? Category { get; set; }
    public List<ChatMessageModel> Messages { get; set; } = new();

    /// <summary>
    /// A new example starts as one system, user and assistant message to fill in.
    /// </summary>
    public void InitDefaults()
    {
        Messages.Add(new ChatMessageModel { Role = ChatMessageRole.System });
        Messages.Add(new ChatMessageModel { Role = ChatMessageRole.User });
        Messages.Add(new ChatMessageModel { Role = ChatMessageRole.Assistant });
    }
}

public class MessagesListModel
{
    public List<MessagesModel>? Data { get; set; }
}

public class ExportChatMessageModel
{
    public string Role { get; set; } = string.Empty;
    public string? Content { get; set; }
}

public class ExportMessagesModel
{
    public List<ExportChatMessageModel> Messages { get; set; } = new();
}
