using System.Windows;
using System.Windows.Input;
using BelveNor.Mvvm;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.EventArgs;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Results;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services;

/// <summary>Die Schnittstelle, die der <see cref="PageNavigationService"/> implementiert.</summary>
public interface IPageNavigationService
{
    /// <summary>Navigiert zur angegebenen <paramref name="PageParameter"/> in einem <see cref="IPageTab"/>.</summary>
    /// <typeparam name="T">Der für die Ansicht verwendete <see cref="PageViewModelBase"/>.</typeparam>
    /// <param name="PageParameter">Die anzuzeigende Seite mit Aufrufparametern.</param>
    /// <param name="OpenSettings">Steuert das Öffnen eines (neuen oder bereits offenen) Tabs.</param>
    /// <returns>Die Aufgabe, die das Ergebnis der Navigationsaktion darstellt.</returns>
    Task<NavigationResult?> NavigateTo<T>(IPageParameter<T> PageParameter, NavigationKind? OpenSettings = null) where T : PageViewModelBase;

    /// <summary>Liefert die aktive Seite in einem <see cref="IPageTab"/>.</summary>
    /// <returns>Die aktive Seite.</returns>
    PageViewModelBase? GetActivePage();

    /// <summary>Ruft den aktiven <see cref="IPageTab"/> ab oder legt ihn fest.</summary>
    IPageTab ActiveTab { get; set; }

    /// <summary>Ruft die Startseite für neue <see cref="IPageParameter"/>-Objekte, ab oder legt sie fest.</summary>
    IPageParameter TabStartPage { get; set; }

    /// <summary>Definiert ein Command für das Öffnen eines neuen Tabs.</summary>
    ICommand? NewTabCommand { get; }

    /// <summary>Liefert eine Vorlage für die Schaltflächen in der Taskleiste liefern.</summary>
    DataTemplate? ControlBoxTemplate { get; }

    /// <summary>Ruft einen Wert ab, mit dem angegeben wird, ob das Öffnen von Seiten im <see cref="IPageTab"/> grundsätzlich möglich ist
    /// und der Inhalt des <see cref="PageTabContentVM"/>-Objektes angezeigt werden soll. Legt den Wert fest.</summary>
    bool SharedTabContentAvailable { get; set; }

    /// <summary>Ruft die ToolTip-Beschreibung des Umschaltelementes ab, mit dem der geteilte Inhalt <see cref="ITabContent">der Tabs</see> gezeigt wird.
    /// Legt diesen Text fest.</summary>
    string? SharedTabContentToggleDescription { get; set; }

    /// <summary>Gibt die Vorlage zurück, mit der das Umschaltelement gezeigt wird, wenn die Sichtbarkeit
    /// des geteilten Inhaltes <see cref="ITabContent">der Tabs</see> gerade aktiv ist. Legt diese Vorlage fest.</summary>
    DataTemplate? SharedTabContentIcon { get; set; }

    /// <summary>Gibt die Vorlage zurück, mit der das Umschaltelement gezeigt wird, wenn die Sichtbarkeit
    /// des geteilten Inhaltes <see cref="ITabContent">der Tabs</see> gerade inaktiv ist. Legt diese Vorlage fest.</summary>
    DataTemplate? NoSharedTabContentIcon { get; set; }

    /// <summary>Lädt alle vergangenen und zukünftigen Seiten aller nicht-leeren PageTabs neu.</summary>
    /// <param name="Predicate">Entscheidet, welche Navigationsanforderung neu geladen werden soll. Wird dieser Parameter nicht angegeben,
    /// werden alle anrufenden Steuerelemente zum Neuladen aufgefordert.</param>
    /// <returns>Gibt ein Aufgabenobjekt zurück, das den Erfolg dieses Vorgangs darstellt.</returns>
    Task<ReloadResult> ReloadAllPages(Func<IPageParameter, bool>? Predicate = null);

    /// <summary>Schließt alle vergangenen, zukünftigen und aktuellen Seiten aller PageTabs, die den bereitgestellten Filter <paramref name="Predicate" /> nicht durchlaufen.</summary>
    /// <param name="Predicate">Entscheidet, welche Seiten geschlossen werden sollen. Wird dieser Parameter nicht angegeben,
    /// werden alle Seiten aller Tabs geschlossen.</param>
    /// <param name="Reason">Gibt den Grund für das Schließen der Seite an; Bsp: <see cref="CloseReason.UserClosedTab">Das Schließen erfolgt, weil der Bediener einen Tab schließt</see>.</param>
    /// <param name="IgnorePageWarnings">Wenn <see langword="true"/> wird die <see cref="PageViewModelBase.ShouldPageBeClosed(CloseReason)"/>-Methode nicht gefragt.</param>
    /// <returns>Gibt ein Aufgabenobjekt zurück, das die Anzahl der geschlossenen Seiten darstellt.</returns>
    Task<int> CloseAllPages(Func<PageViewModelBase, bool>? Predicate = null, CloseReason Reason = CloseReason.UserClosedPage, bool IgnorePageWarnings = false);

    /// <summary>Ruft eine Auflistung von Ereignisargumenten ab, die angeben, ob eine Seite geschlossen werden darf.</summary>
    /// <param name="Predicate">Der <see langword="delegate" />, der verwendet wird, um festzustellen, ob eine Seite geschlossen werden soll.</param>
    /// <param name="Reason">Der Grund für das Schließen, der an einen Richter weitergegeben wird.</param>
    /// <returns>Eine Auflistung von Ereignisargumenten, die darüber entscheiden, welche Seiten geschlossen werden können.</returns>
    Task<IEnumerable<ClosePageResult>> CanCloseAllPages(Func<PageViewModelBase, bool>? Predicate = null, CloseReason Reason = CloseReason.ShutdownOrLogOut);

    /// <summary>Tritt auf wenn die letzte Seite geschlossen wurde.</summary>
    event AllPagesClosedEventHandler? AllPagesClosed;

    /// <summary>Tritt auf wenn der letzte Tab geschlossen wurde.</summary>
    event AllTabsClosedEventHandler? AllTabsClosed;

    /// <summary>Tritt auf, wenn ein neuer Tab geöffnet wird.</summary>
    event NewTabOpeningEventHandler? NewTabOpening;

    /// <summary>Tritt auf, wenn ein neuer Tab geöffnet wurde.</summary>
    event NewTabOpenedEventHandler? NewTabOpened;

    /// <summary>Tritt auf, wenn eine neue Seite geöffnet wird.</summary>
    event NewPageOpeningEventHandler? NewPageOpening;

    /// <summary>Tritt auf, wenn eine neue Seite geöffnet wurde.</summary>
    event NewPageOpenedEventHandler? NewPageOpened;

    /// <summary>Tritt auf, wenn es eine neue aktive Seite gibt.</summary>
    event ActivePageChangedEventHandler? ActivePageChanged;
}
