namespace BelveNor.Services.PageNavigatorModule.Tab;

/// <summary>Definiert den Rückruf, wenn sich der <see cref="IPageTab.TabContent"/>-Wert innerhalb des <see cref="IPageTab"/> ändert.</summary>
public delegate void TabContentChangedEventHandler(object? sender, TabContentChangedEventArgs e);
