using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Results;

namespace BelveNor.Services.PageNavigatorModule.Enumerations;

/// <summary>Gibt den Grund für das Schließen eines Tabs an.</summary>
public enum CloseReason
{
    /// <summary>Das Schließen erfolgt, weil der Bediener die letzte Seite geschlossen hat.</summary>
    UserClosedLastPage,

    /// <summary>Das Schließen erfolgt, weil der Bediener eine bestimmte Seite geschlossen hat.</summary>
    UserClosedPage,

    /// <summary>Das Schließen erfolgt, weil der Bediener eine bestimmte Seite geschlossen hat und
    /// gerade die letzte verbliebene Seite <i>im letzten Tab</i> ist.</summary>
    UserClosedPageOnReload,

    /// <summary>Das Schließen erfolgt, weil der Bediener einen Tab (und seine Seiten) geschlossen hat.</summary>
    UserClosedTab,

    /// <summary>Das Schließen erfolgt, weil beim Öffnen der ersten Seite ein Fehler aufgetreten ist.</summary>
    ErrorOpeningFirstPage,

    /// <summary>Das Schließen erfolgt, weil gerade das gesamte Fenster geschlossen wird.</summary>
    /// <remarks>Champions der <see cref="ClosePageResult"/> sollten die Gelegenheit <see cref="ClosePageResult.Cancel">abbrechen</see> nicht anbieten.</remarks>
    ShutdownOrLogOut,

    /// <summary>Die Seite wird geschlossen, weil die Seite in der Vorwärtshistorie verlorgen gegangen ist,
    /// nachdem eine neue Navigationsanforderung für diesen Tab stattfand.</summary>
    PageInLostForwardHistory
}
