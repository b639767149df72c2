// Raldero.ai.core client types that no part holds (013 has only the enums), written from their
// callers in 057 with the members they use. They belong to the Raldero.ai.core assembly.
namespace Raldero.ai.core.Models;

public enum AiChatRole
{
    System,
    User,
    Assistant
}

public enum AiSessionCompletionStatus
{
    Accepted,
    Discarded
}

public enum ParticipantGender
{
    Unknown,
    Male,
    Female,
    Diverse
}

public sealed class AiChatMessage
{
    public AiChatRole Role { get; set; }
    public string? Content { get; set; }
}

public sealed class AiChatRequest
{
    public Guid SessionId { get; set; }
    public string? SessionOriginalText { get; set; }
    public int StepNumber { get; set; }
    public string? Scope { get; set; }
    public ParticipantGender? ParticipantGender { get; set; }
    public string? Function { get; set; }
    public string? UserInput { get; set; }
    public string? UserInstructions { get; set; }
    public List<AiChatMessage> History { get; set; } = new();
}

public sealed class AiChatTextResponse
{
    public string? Id { get; set; }
    public List<string>? Texts { get; set; }
}

public sealed class AiSessionCompletionRequest
{
    public Guid SessionId { get; set; }
    public AiSessionCompletionStatus Status { get; set; }
    public int CompletedSteps { get; set; }
    public string? SessionOriginalText { get; set; }
}

/// <summary>
/// The user message of one step as it is kept in the chat history: the text, preceded by the
/// instructions when there are any.
/// </summary>
public static class AiUserMessage
{
    public static string Create(string? userInput, string? userInstructions)
    {
        return string.IsNullOrWhiteSpace(userInstructions)
            ? userInput ?? string.Empty
            : userInstructions + "\n\n" + (userInput ?? string.Empty);
    }
}
