using DevExpress.Mvvm;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Wird ausgelöst, bevor ein neuer Tab geöffnet wird. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="NewTabOpeningEventArgs"/>-Objekt, das bereits zu öffnende <see cref="IPageParameter"/> enthält.</param>
public delegate void NewTabOpeningEventHandler(object sender, NewTabOpeningEventArgs args);

/// <summary>Wird ausgelöst, wenn ein neuer Tab geöffnet wurde. Die Verarbeitung dieses Ereignisses erfordert den <i>DevExpress Mvvm Event Trigger</i> <see cref="EventToCommand"/>.</summary>
/// <param name="sender">Der <see cref="DefaultPageNavigationService"/>, der diese Änderung durchführt.</param>
/// <param name="args">Ein <see cref="NewTabOpenedEventArgs"/>-Objekt, das den neuen <see cref="IPageTab"/>-Wert sowie den dort schon geöffneten <see cref="IPageParameter"/> enthält.</param>
public delegate void NewTabOpenedEventHandler(object sender, NewTabOpenedEventArgs args);
