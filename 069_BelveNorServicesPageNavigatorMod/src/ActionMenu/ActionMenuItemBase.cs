using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Dient als Basisklasse für Menüelemente im <see cref="ActionMenu"/>.</summary>
public class ActionMenuItemBase : FrameworkContentElement, INotifyPropertyChanged
{
    /// <summary>Ruft einen Bezeichner ab, der ein <see cref="ActionMenuItemBase"/> eindeutig identifiziert. Wird beim Einfügen in ein <see cref="ActionMenu"/> durch ihren Indexer verwendet.</summary>
    public virtual string? Key { get; set; }

    /// <summary>Die Reihenfolge im <see cref="ActionMenu"/> in aufsteigender Folge.</summary>
    public int Order { get; set; } = 0;

    /// <summary>Schlüssel für die Abhängigkeitseigenschaft.</summary>
    public bool IsVisible
    {
        // Defaults to true through the property metadata, so items are visible unless hidden
        // explicitly.
        get { return (bool)GetValue(IsVisibleProperty); }
        set { SetValue(IsVisibleProperty, value); }
    }

    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItemBase-Klasse.</summary>
    public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(ActionMenuItemBase), new FrameworkPropertyMetadata(true));

    /// <inheritdoc/>
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>Dient als korrekte Auslösung des <see cref="PropertyChanged"/>-Ereignissens.</summary>
    protected void Changed([CallerMemberName] string? propertyName = null)
    {
        // Only plain CLR properties such as ActualHeader need this. When called from a property,
        // CallerMemberName fills in that property's name.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
