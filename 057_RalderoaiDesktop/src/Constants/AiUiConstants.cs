/*
 * Holds fixed German display texts and one icon key for the AI editing interface: a title, an
 * entry for opening it, labels for each text action, and an accept label.
 */
namespace Raldero.ai.Desktop.Constants;

public static class AiUiConstants
{
    public const string EditingTitle = "KI-Bearbeitung";
    public const string EditingIconKey = "magic-wand-small";

    public const string OpenEditingText = "KI-Bearbeitung öffnen...";

    public const string SummarizeText = "Zusammenfassen";
    public const string ShortenText = "Kürzer";
    public const string ExpandText = "Ausformulieren";
    public const string LengthenText = "Länger";
    public const string ProofreadText = "Korrekturlesen";
    public const string RephraseText = "Umformulieren";
    public const string TranslateText = "Übersetzen";
    /// <summary>
    /// Label for the free-form instruction action, as opposed to the fixed actions above.
    /// </summary>
    public const string AskAiText = "Individuelle Anweisung";
    public const string AcceptText = "Übernehmen";
}
