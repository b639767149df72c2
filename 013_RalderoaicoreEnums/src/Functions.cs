namespace Raldero.ai.core.Enums;

/// <summary>
/// Values step by ten, so a new function can go between existing ones without renumbering stored
/// values.
/// </summary>
public enum Functions
{
    Summarize = 10, // Summarize the source text via the LLM
    Shorten = 20, // Shorten the source text via the LLM
    Expand = 30, // Expand the source text via the LLM
    Proofread = 40, // Proofread the source text via the LLM
    Translate = 50, // Translate the source text via the LLM
    AskAi = 60 // Ask the LLM according to an individual prompt
}
