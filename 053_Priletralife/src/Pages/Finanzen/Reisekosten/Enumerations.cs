using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

/// 
/// Bezeichnet die Fehlzeitenarten
/// 
public enum Fehlzeitenarten
{
    /// Der Wert der Fehlzeitenart wird nicht unterstützt
    NichtUnterstützt = 0,
    /// Fehlzeitenart: Urlaub/Ferien
    UrlaubFerien = 1,
    /// Fehlzeitenart: Krank
    Krank = 2,
    /// Fehlzeitenart: Entschuldigt
    Entschuldigt = 3,
    /// Fehlzeitenart: Unentschuldigt
    Unentschuldigt = 4,
    /// Fehlzeitenart: Sonstige Gründe
    Sonstige = 99
}

/// 
/// Bezeichnet die möglichen Ergebnisse einer Prüfung von Fehlzeiten eines TN mit der Anwesenheitsliste   
/// 
public enum FehlzeitenCheckResult
{
    /// Der Fehltag ist noch nicht geprüft worden (Grundstatus)
    [Display(ShortName = "-", Name = "nicht geprüft")]
    [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlGrayMedium")]
    NotChecked = 0,

    /// Der Fehltag ist aus der Anwesenheitsliste gegen-geprüft worden und vorhanden.
    [Display(ShortName = "Ok", Name = "in der Anwesenheitsliste vorhanden")]
    [EnumIcon("symbol-ok", IconBrushRessourceKey = "QlGreenDark")]
    FromAwList = 1,

    /// Der Fehltag ist aus der Anwesenheitsliste gegen-geprüft worden und fehlt.
    [Display(ShortName = "?", Name = "in der Anwesenheitsliste nicht vorhanden")]
    [EnumIcon("symbol-cancel", IconBrushRessourceKey = "QlRedDark")]
    NotInAwList = 2,
}
