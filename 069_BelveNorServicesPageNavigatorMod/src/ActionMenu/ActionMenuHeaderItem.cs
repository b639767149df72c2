using System.Windows;

namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Dient zur Beschriftung von Menüs im <see cref="ActionMenu"/>.</summary>
public class ActionMenuHeaderItem : ActionMenuItemBase
{
    /// <summary>Die statische Inkrementierung.</summary>
    private static int _Index = 0;

    /// <summary>Ruft einen Bezeichner ab, der ein ActionMenuItemBase eindeutig identifiziert.</summary>
    public override string Key
    {
        // Without an explicit key, the key comes from a per-class counter, e.g. "HeaderItem_3". It
        // is unique among header items for the process lifetime.
        get => base.Key ?? $"HeaderItem_{Index}";
        set
        {
            // Assigning the same key again is allowed, which is what the menu indexer does on
            // re-insert. Only a differing key throws.
            if (base.Key == null) base.Key = value;
            else if (base.Key != value) throw new NotSupportedException("Der Key eines ActionMenuHeaderItems darf nur einmal gesetzt werden.");
        }
    }

    /// <summary>Der Schlüssel für die Beschriftungseigenschaft.</summary>
    public string? Caption
    {
        get { return (string?)GetValue(CaptionProperty); }
        set { SetValue(CaptionProperty, value); }
    }

    /// <summary>Der Index dieses Stils.</summary>
    private readonly int Index = Interlocked.Increment(ref _Index);

    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuHeaderItem-Klasse.</summary>
    public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ActionMenuHeaderItem), new FrameworkPropertyMetadata(null));
}
