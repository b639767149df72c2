using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.ai.core.Managers;
using Raldero.ai.core.Models;

namespace Priletra.life.Ziele;

/// <summary>
/// LuV texts written by the AI service the program signed in to (AiManager.Instance).
/// </summary>
internal static class OpenAiServices
{
    /// <summary>
    /// One coherent goal text from the participant's data and the current agreement; Transfer
    /// holds programme, template text, first actor and duration in that order.
    /// </summary>
    internal static async Task<string> CreateLuvHomogenFromDataAndActive(string Charaktereigenschaften, string Berufsfelder, string Stärken,
        string Vorarbeiten, string JournalPrefix, string Content, string Prefix, List<string> Transfer)
    {
        string[] input =
        [
            $"Charaktereigenschaften: {Charaktereigenschaften}",
            $"Potentiale: {Berufsfelder}",
            $"Stärken: {Stärken}",
            $"Vorarbeiten: {Vorarbeiten}",
            $"Journal: {JournalPrefix}",
            $"Überschrift: {Prefix}",
            .. Transfer.Where(x => !string.IsNullOrWhiteSpace(x)),
        ];
        var response = await AiManager.Instance.CompleteChatAsync(new AiChatRequest
        {
            SessionId = Guid.NewGuid(),
            StepNumber = 1,
            Scope = "LuV",
            Function = nameof(CreateLuvHomogenFromDataAndActive),
            SessionOriginalText = Content,
            UserInput = string.Join("\n", input),
        });
        return response?.Texts?.FirstOrDefault() ?? string.Empty;
    }
}
