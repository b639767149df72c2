using DevExpress.Mvvm;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Wird ausgelöst, bevor eine neue Seite geöffnet wird. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="NewPageOpeningEventArgs"/>-Objekt, das den neuen <see cref="IPageParameter"/>-Wert enthält.</param>
public delegate void NewPageOpeningEventHandler(object sender, NewPageOpeningEventArgs args);

/// <summary>Wird ausgelöst, wenn eine neue Seite geöffnet wurde. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="NewPageOpenedEventArgs"/>-Objekt, das den neuen <see cref="IPageParameter"/>-Wert enthält.</param>
public delegate void NewPageOpenedEventHandler(object sender, NewPageOpenedEventArgs args);
