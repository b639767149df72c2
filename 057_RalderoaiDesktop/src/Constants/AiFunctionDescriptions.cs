/*
 * Maps each text function key to a fixed German description for the user. GetDescription is the
 * lookup, and the constants can also be read directly.
 */
namespace Raldero.ai.Desktop.Constants;

internal static class AiFunctionDescriptions
{
  public const string Summarize = "Fasst die wichtigsten Aussagen des Textes zusammen und lässt verzichtbare Details weg.";
  public const string Shorten = "Strafft den Text und entfernt Wiederholungen. Wesentliche Informationen bleiben erhalten.";
  public const string Expand = "Formuliert vorhandene Inhalte ausführlicher und in vollständigen Sätzen, ohne neue Sachverhalte hinzuzufügen.";
  public const string Proofread = "Korrigiert Rechtschreibung, Grammatik und Zeichensetzung. Inhalt und Stil bleiben erhalten.";
  public const string Rephrase = "Formuliert den Text klarer und flüssiger, ohne seine Aussagen zu verändern.";
  public const string Translate = "Übersetzt den Text in die von Ihnen gewählte Sprache.";
  public const string AskAi = "Bearbeitet den Text nach Ihrer Anweisung oder beantwortet eine Frage zum Inhalt.";

  /// <summary>
  /// Matching is exact and case-sensitive, so "Summarize" or " summarize" fall to the discard arm
  /// and return null, as does any unlisted key. Callers must therefore handle a missing
  /// description.
  /// </summary>
  public static string? GetDescription(string function) => function switch
  {
    "summarize" => Summarize,
    "shorten" => Shorten,
    "expand" => Expand,
    "proofread" => Proofread,
    "rephrase" => Rephrase,
    "translate" => Translate,
    "ask-ai" => AskAi,
    _ => null
  };
}
