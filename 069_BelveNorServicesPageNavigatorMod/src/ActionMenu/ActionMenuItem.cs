using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Dient zur Darstellung eines Menüelementes im <see cref="ActionMenu"/>.</summary>
public class ActionMenuItem : ActionMenuItemBase
{
    /// <summary>Die statische Inkrementierung.</summary>
    private static int _Index = 0;

    /// <summary>Ruft einen Bezeichner ab, der ein ActionMenuItemBase eindeutig identifiziert.</summary>
    public override string Key
    {
        // The fallback key, e.g. "Item_7", uses a counter separate from the other item types. The
        // getter therefore never returns null.
        get => base.Key ?? $"Item_{Index}";
        set
        {
            // Write-once key. Re-setting the same value is a no-op, so the ActionMenu indexer can
            // assign it on every insert.
            if (base.Key == null) base.Key = value;
            else if (base.Key != value) throw new NotSupportedException("Der Key eines ActionMenuItems darf nur einmal gesetzt werden.");
        }
    }

    /// <summary>Der Schlüssel für die Abhängigkeitseigenschaft.</summary>
    public string? Header
    {
        get { return (string?)GetValue(HeaderProperty); }
        set { SetValue(HeaderProperty, value); }
    }

    /// <summary>
    /// ActualHeader is computed rather than a dependency property, so a Header change has to raise
    /// PropertyChanged for it explicitly.
    /// </summary>
    private static void HeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ActionMenuItem)d).Changed(nameof(ActualHeader));
    }

    /// <summary><inheritdoc cref="Header"/> oder - wenn <see cref="Header"/> nicht zu ermitteln ist, der <see cref="Key"/> dieses <see cref="ActionMenuItemBase"/>-Elementes</summary>
    public string? ActualHeader
    {
        // Null, empty or whitespace headers fall back to Key. Since Key always yields a value
        // here, the bar never shows a blank caption.
        get { return string.IsNullOrWhiteSpace(Header) ? Key : Header; }
    }

    /// <summary>Der Schlüssel für die Command-Abhängigkeitseigenschaft.</summary>
    public ICommand Command
    {
        // The dependency property default is null, so this can return null despite the
        // non-nullable type.
        get { return (ICommand)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }

    /// <summary>Der Schlüssel für die CommandParameter-Abhängigkeitseigenschaft.</summary>
    public object? CommandParameter
    {
        get { return GetValue(CommandParameterProperty); }
        set { SetValue(CommandParameterProperty, value); }
    }

    /// <summary>Der Schlüssel für die Vordergrundfarbe-Abhängigkeitseigenschaft.</summary>
    public SolidColorBrush Foreground
    {
        // Also defaults to null through the dependency property, whatever the declared type says.
        get { return (SolidColorBrush)GetValue(ForegroundProperty); }
        set { SetValue(ForegroundProperty, value); }
    }

    /// <summary>Der Schlüssel für die Icon-Abhängigkeitseigenschaft.</summary>
    public DataTemplate? Icon
    {
        get { return (DataTemplate?)GetValue(IconProperty); }
        set { SetValue(IconProperty, value); }
    }

    /// <summary>Der Index dieses Stils.</summary>
    private readonly int Index = Interlocked.Increment(ref _Index);

    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItem-Klasse.</summary>
    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(ActionMenuItem), new FrameworkPropertyMetadata(null, HeaderChanged));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItem-Klasse.</summary>
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ActionMenuItem), new FrameworkPropertyMetadata(null));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItem-Klasse.</summary>
    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(ActionMenuItem), new FrameworkPropertyMetadata(null));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItem-Klasse.</summary>
    public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(SolidColorBrush), typeof(ActionMenuItem), new FrameworkPropertyMetadata(null));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuItem-Klasse.</summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(DataTemplate), typeof(ActionMenuItem), new FrameworkPropertyMetadata(null));
}
