using System.Windows;
using BelveNor.Mvvm;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.Tab;

/// <summary>Eine Schnittstelle für einen Tab, der einen Inhaltsbereich mit der aktuellen Seite darstellt. Die Schnittstelle wird von der ViewModel-Klasse implementiert.</summary>
public interface IPageTab
{
    /// <summary>Gibt an, ob auf <see cref="IPageQueue.FuturePages">dem Vorwärts-Stapel</see> vorhandene Seiten auch im <see cref="PageTabContentVM"/>-Bereich angezeigt werden.</summary>
    bool HasForwardHistory { get; }

    /// <summary>Gibt an, ob auf <see cref="IPageQueue.PastPages">dem Rückwärts-Stapel</see> vorhandene Seiten auch im <see cref="PageTabContentVM"/>-Bereich angezeigt werden.</summary>
    bool HasBackHistory { get; }

    /// <summary>Liefert ein Command für das Schließen der aktuellen Seite.</summary>
    SimpleCommand ClosePageCommand { get; }

    /// <summary>Ruft einen Wert ab, mit einen <see cref="ITabContent">geteilter Wert (wie z.B. der Historiestapel)</see> verwendet werden soll. Legt diesen Wert fest.</summary>
    bool DontUseSharedTabContent { get; set; }

    /// <summary>Liefert den Inhalt geteilter Informationen des Tabs (wie z.B. Historie o.ä.). Er wird im <see cref="DoFixedSkeleton"/>-Dialogmodus zum Anzeigen des geteilten Inhaltes verwendet.</summary>
    ITabContent TabContent { get; set; }

    /// <summary>Tritt auf, wenn der <see cref="TabContent"/>-Wert geändert wird.</summary>
    event TabContentChangedEventHandler TabContentChanged;

    /// <summary>Liefert einen booleschen Wert, der angibt, dass ein Tab gerade sichtbar ist.</summary>
    bool IsActiveTab { get; }

    /// <summary>Liefert die aktive Seite.</summary>
    PageViewModelBase? ActivePage { get; }
}
