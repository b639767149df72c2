/*
 * Converts each AiScope value into its lowercase, hyphenated string key; for example,
 * AiScope.DokuSozPaed becomes "doku-soz-paed".
 */
using Raldero.ai.Desktop.Enums;

using System;

namespace Raldero.ai.Desktop.Extensions;
internal static class AiScopeExtensions
{
  public static string ToScopeString(this AiScope scope)
  {
    // Any value outside the eight named members, such as a cast integer, throws
    // ArgumentOutOfRangeException instead of yielding a default key.
    return scope switch
    {
      AiScope.Allgemein => "allgemein",
      AiScope.AllgemeinTn => "allgemein-tn",
      AiScope.AllgemeinProjekt => "allgemein-projekt",
      AiScope.DokuAusbildung => "doku-ausbildung",
      AiScope.DokuSozPaed => "doku-soz-paed",
      AiScope.DokuVerlaufErfolg => "doku-verlauf-erfolg",
      AiScope.DokuGespraeche => "doku-gespraeche",
      AiScope.DokuNotizen => "doku-notizen",
      _ => throw new ArgumentOutOfRangeException(nameof(scope), scope, "Unbekannter KI-Kontext.")
    };
  }
}
