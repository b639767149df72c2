using DevExpress.Mvvm;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Wird ausgelöst, wenn sich die aktive Seite geändert hat. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="ActivePageChangedEventArgs"/>-Objekt mit den Angaben zur Änderung.</param>
public delegate void ActivePageChangedEventHandler(object sender, ActivePageChangedEventArgs args);

/// <summary>Wird ausgelöst, wenn alle Seiten geschlossen wurden. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="AllPagesClosedEventArgs"/>-Objekt mit den Angaben zum Schließen.</param>
public delegate void AllPagesClosedEventHandler(object sender, AllPagesClosedEventArgs args);

/// <summary>Wird ausgelöst, wenn alle Tabs geschlossen wurden. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="AllTabsClosedEventArgs"/>-Objekt mit den Angaben zum Schließen.</param>
public delegate void AllTabsClosedEventHandler(object sender, AllTabsClosedEventArgs args);
