using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.Enumerations;

/// <summary>Steuert das Öffnen eines (neuen oder bereits offenen) Tabs.</summary>
public enum NavigationKind
{
    /// <summary>Navigiert zur <b>nächsten</b> gewünschten Seite im aktiven <see cref="IPageTab"/> oder öffnet beim Fehlen von <b>gewünschten</b> Seiten den <see cref="IPageParameter"/>.</summary>
    NavigateOrOpen,

    /// <summary>Wird die gewünschte Seite schon im aktuellen Tab oder einem beliebigen anderen Tab angezeigt, dann wird dieser vollständige Tab aktiviert.
    /// Ist die gewünschte Seite gerade in keinem Tab vorhanden, dann wird sie wie unter der Einstellung <see cref="OpenInActiveTab"/> geöffnet.</summary>
    NavigateToOpened,

    /// <summary>Navigiert zur <b>nächsten</b> gewünschten Seite im aktiven <see cref="IPageTab"/>, überschreibt den Inhalt der vergangenen und zukünftigen Tab-Historien.
    /// Wird im aktuellen Tab keine Navigation gewünscht, wird zuerst ein neue Tab geöffnet.</summary>
    OpenInActiveTab,

    /// <summary>Öffnet immer einen neuen Tab - bzw. sucht das <see cref="IPageTabWrapper"/>-Objekt anhand von <see cref="IPageTab.TabContent"/> und verschiebt <see cref="IPageTabWrapper.DoMove"/> bzw. dupliziert <see cref="IPageTabWrapper.DoClone"/> diesen Tab.</summary>
    OpenInNewTab,


    /// <summary>Navigiert zur <b>gewünschten</b> in einem beliebigen Tab. Ist die gewünschte Seite in keinem Tab geöffnet, wird sie im ersten Tab angezeigt.</summary>
    /// <remarks>Da dieses Verhalten immer zur bestehenden <see cref="NavigationKind.NavigateOrOpen"/>-Routine kommt, gibt es keinen Sinn hierfür eine eigene Routine zu kreieren.</remarks>
    NavigateInAnyTabOrOpenInNewTab,

    // names the navigator module (068) and the EMAW simulator (066) use
    NewTab = OpenInNewTab,
    AddNewTab = OpenInNewTab,
    DepentOnTabPreference = NavigateOrOpen,
    OnlyThisTab = OpenInActiveTab,
    SingleInstance = NavigateToOpened,
    NewPage = 100,
    OnlyNewOrEmptyTab
}
