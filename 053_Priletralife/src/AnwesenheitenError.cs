/*
 * Collects the outcome of matching data against the attendance list: an optional exception and two
 * lists of dates whose attendance could not be set or removed. It turns them into German messages
 * for the user. Callers fill FrozenSetDates and FrozenRemoveDates, then read GetErrorText or the
 * MsgFrozen*Details methods. All of these render the dates through ListToString. The messages
 * contain HTML line breaks, so whatever shows them must render HTML.
 */
namespace Priletra.life;

public class AnwesenheitenError
{
    #region Felder
    public Exception Exception;
    /// <summary>
    /// Both lists start empty. MsgFrozenSetDetails and MsgFrozenRemoveDetails read Count directly,
    /// so the lists must stay non-null for them, while GetErrorText treats a null list as empty.
    /// </summary>
    public List<DateTime> FrozenSetDates = [];
    public List<DateTime> FrozenRemoveDates = [];
    #endregion

    #region Methoden
    public const string MsgHeader = "Anwesenheiten";
    public const string MsgExceptionText = "Fehler beim Abgleich mit den Anwesenheiten.";
    /// <summary>
    /// A blank Quelle becomes a single space, giving "Daten mit". A value such as "X" is wrapped in
    /// commas, giving "Daten, X, mit".
    /// </summary>
    public static string MsgExceptionDetails(string Quelle = null) => $"Beim Abgleich der Daten{(string.IsNullOrWhiteSpace(Quelle) ? " " : ", " + Quelle + ", ")}mit der Anwesenheitsliste ist ein Fehler aufgetreten. Die genaue Fehlermeldung finden Sie in den Details dieser Meldung.";
    public const string MsgFrozenSetText = "Es konnten nicht alle Anwesenheiten gesetzt werden.";
    /// <summary>
    /// Always uses the plural form and prints the count even when it is 0.
    /// </summary>
    public string MsgFrozenSetDetails(string Quelle = null) => $"Es konnten {FrozenSetDates.Count} Anwesenheiten{(string.IsNullOrWhiteSpace(Quelle) ? " " : ", " + Quelle + ", ")}nicht gesetzt werden, da die Tage in der Anwesenheitsliste schreibgeschützt sind. Dies kann am Teilnahmezeitraum, einer abgeschlossenen Maßnahmeabrechnung oder dem automatischen Einfrieren der Anwesenheitsliste liegen.<br /><br />Betroffene Tage:<br />{ListToString(FrozenSetDates)}";
    public const string MsgFrozenRemoveText = "Es konnten nicht alle Anwesenheiten entfernt werden.";
    public string MsgFrozenRemoveDetails(string Quelle = null) => $"Es konnten {FrozenRemoveDates.Count} Anwesenheiten{(string.IsNullOrWhiteSpace(Quelle) ? " " : ", " + Quelle + ", ")}nicht entfernt werden, da die Tage in der Anwesenheitsliste schreibgeschützt sind. Dies kann am Teilnahmezeitraum, einer abgeschlossenen Maßnahmeabrechnung oder dem automatischen Einfrieren der Anwesenheitsliste liegen.<br /><br />Betroffene Tage:<br />{ListToString(FrozenRemoveDates)}";
    /// <summary>
    /// Returns an empty string when both lists are null or empty. Otherwise it returns the set
    /// text, the remove text, or both joined by a blank line, with the set text first. The wording
    /// follows the count: 1 gives "Es konnte eine Anwesenheit … Betroffener Tag:", and 3 gives "Es
    /// konnten 3 Anwesenheiten … Betroffene Tage:".
    /// </summary>
    public string GetErrorText(string quelle = null)
    {
        static string Anwesenheit(int count) => count == 1 ? $"eine Anwesenheit" : $"{count} Anwesenheiten";
        static string BetroffeneTage(int count) => count == 1 ? $"Betroffener Tag:" : $"Betroffene Tage:";

        // With a null list, ?. yields null, and null > 0 is false, so null counts as empty.
        bool NotEmpty1 = FrozenSetDates?.Count > 0;
        bool NotEmpty2 = FrozenRemoveDates?.Count > 0;
        if (!NotEmpty1 && !NotEmpty2) return string.Empty;
        // Reassigns the parameter to the padded fragment, which both local builders capture.
        quelle = string.IsNullOrWhiteSpace(quelle) ? " " : ", " + quelle + ", ";
        var reason = $"da die Tage in der Anwesenheitsliste schreibgeschützt sind. <br/>Dies kann am Teilnahmezeitraum, einer abgeschlossenen Maßnahmeabrechnung oder dem automatischen Einfrieren der Anwesenheitsliste liegen.";
        string BuildSetText() => $"Es konnte{(FrozenSetDates.Count == 1 ? "" : "n")} {Anwesenheit(FrozenSetDates.Count)}{quelle}nicht gesetzt werden, {reason}<br/><br/>{BetroffeneTage(FrozenSetDates.Count)}<br/>{ListToString(FrozenSetDates)}";
        string BuildRemoveText() => $"Es konnte{(FrozenRemoveDates.Count == 1 ? "" : "n")} {Anwesenheit(FrozenRemoveDates.Count)}{quelle}nicht entfernt werden, {reason}<br/><br/>{BetroffeneTage(FrozenRemoveDates.Count)}<br/>{ListToString(FrozenRemoveDates)}";
        if (NotEmpty1 && NotEmpty2) return BuildSetText() + "<br/><br/>" + BuildRemoveText();
        if (!NotEmpty1) return BuildRemoveText();
        return BuildSetText();
    }

    /// <summary>
    /// Folds the dates into one StringBuilder, adding ", " before every date but the first. An
    /// empty list gives "", and two dates give "d1, d2" in the current culture's short date format.
    /// </summary>
    static string ListToString(List<DateTime> List) => List.Aggregate(new System.Text.StringBuilder(), (sb, datum) =>
        {
            if (sb.Length > 0)
                _ = sb.Append(", ");
            _ = sb.Append(datum.ToShortDateString());
            return sb;
        }, sb => sb.ToString());
    #endregion
}
