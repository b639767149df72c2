/*
 * Lists the states an event message can be in, each with a German Description, and most also with
 * a Display ShortName and Name plus an EnumIcon key with an optional brush resource key. Members
 * are numbered by position from Empfangen = 0 to Gelöscht = 10, then 11 and 12 for the two
 * unassigned states. FehlerHaftgesendet is an alias that holds Fehler's value 7, so a stored 7
 * cannot say which of the two names was meant, and turning 7 back into a name cannot tell them
 * apart.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
  public enum EreignisState
  {
    [Description("Die Nachricht wurde empfangen, jedoch noch nicht verarbeitet.")]
    [Display(
        ShortName = "Empfangen ",
        Name = "Nachricht empfangen")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGrayDark")]
    Empfangen = 0,
    [Description("Diese Nachricht wurde empfangen und gelesen.")]
    [Display(
        ShortName = "Gelesen ",
        Name = "Nachricht empfangen und gelesen")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlBlueDark")]
    Gelesen,
    [Description("Diese Nachricht wurde empfangen und bereits verarbeitet.")]
    [Display(
        ShortName = "Verarbeitet ",
        Name = "Nachricht empfangen und verarbeitet")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    Verarbeitet,
    /// <summary>
    /// Senden and Gesendet share the same icon and brush key, so only their text tells these
    /// pending states apart.
    /// </summary>
    [Description("Diese Nachricht wurde gesendet, jedoch noch nicht vom Server abgeholt.")]
    [Display(
        ShortName = "Senden",
        Name = "Nicht abgeholte Nachricht")]
    [EnumIcon("button-help-small", IconBrushRessourceKey = "QlYellowDark")]
    Senden,
    /// <summary>
    /// Gesendet and Erfolgreichgesendet share the ShortName Gesendet, so a short view needs the
    /// Name, Description or icon to separate them.
    /// </summary>
    [Description("Die Nachricht wurde gesendet, es liegt jedoch noch keine Empfangsbestätigung vor.")]
    [Display(
        ShortName = "Gesendet",
        Name = "Nachricht gesendet, keine Empfangsbestätigung")]
    [EnumIcon("button-help-small", IconBrushRessourceKey = "QlYellowDark")]
    Gesendet,
    [Description("Die Nachricht wurde gesendet und eine Empfangsbestätigung liegt vor.")]
    [Display(
        ShortName = "Gesendet",
        Name = "Nachricht gesendet")]
    [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    Erfolgreichgesendet,
    /// <summary>
    /// Unsigniert, Fehler, Teilnehmer and Maßnahme set no brush key on their icon, unlike the other
    /// displayed states.
    /// </summary>
    [Description("Die Anlage in dieser Nachricht ist nicht signiert. Deshalb wird sie nicht an die BA gesendet.")]
    [Display(
        ShortName = "Unsigniert",
        Name = "Nachricht mit nicht signierter Anlage")]
    [EnumIcon("security-danger-small")] 
    Unsigniert,
    [Description("Die Nachricht wurde von der BA aufgrund eines Fehlers abgelehnt.")]
    [Display(
        ShortName = "Fehler",
        Name = "Abgelehnte Nachricht")]
    [EnumIcon("warning-small")]
    Fehler,
    [Description("Die Nachricht kann keiner Tn zugeordnet werden.")]
    [Display(
        ShortName = "Teilnehmer ",
        Name = "Nicht zugeordnete Teilnehmer")]
    [EnumIcon("warning-small")]
    Teilnehmer,
    [Description("Die Nachricht kann keiner Maßnahme zugeordnet werden.")]
    [Display(
        ShortName = "Maßnahme ",
        Name = "Nicht zugeordnete Maßnahme")]
    [EnumIcon("warning-small")]
    Maßnahme,
    [Description("Diese Nachricht wurde gelöscht.")]
    [Display(
        ShortName = "Gelöscht",
        Name = "Gelöschte Nachricht")]
    [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
    Gelöscht,
    // the states the mailbox's filters name besides the ones above
    [Description("Die Nachricht kann keinem Ereignis zugeordnet werden.")]
    Nichtzugeordnet,
    /// <summary>
    /// This member, Nichtzugeordnet and FehlerVerarbeitet carry only a Description, so code that
    /// reads Display or EnumIcon gets nothing for them.
    /// </summary>
    [Description("Die Antwort bezieht sich auf eine Nachricht, die es hier nicht gibt.")]
    NichtzuordenbareAntwort,
    // a sent message the BA refused: the name the mailbox's filter uses for Fehler
    FehlerHaftgesendet = Fehler,
    [Description("Die Nachricht wurde empfangen, ihre Verarbeitung schlug fehl.")]
    FehlerVerarbeitet
  }
}
