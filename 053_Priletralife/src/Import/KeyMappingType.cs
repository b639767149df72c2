/*
 * Key matching rules: none (value only set), exact, case-insensitive, or similarity above some
 * threshold. Like is pinned to 4, so 3 names no member.
 */
using System.ComponentModel;

namespace Priletra.life.Import;

public enum KeyMappingType
{
   [Description("Keine Zuordnung, der Wert wird nur gesetzt.")]                                None = 0,
   [Description("Exakte Zuordnung, der Wert muss genau übereinstimmen.")]                      Exact,
   [Description("Zuordnung, dabei Groß- und Kleinschreibung ignorieren.")]                     ExactIgnoreCase,
   [Description("Ähnlichkeitszuordnung - ordnet ab einer gewissen Ähnlichkeit des Feldes zu.")]  Like = 4
}
