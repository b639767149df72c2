using System.Windows;

namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Dient zur Darstellung eines statischen Menüelementes im <see cref="ActionMenu"/>.</summary>
public class ActionMenuStaticItem : ActionMenuItemBase
{
    /// <summary>Die statische Inkrementierung.</summary>
    private static int _Index = 0;

    /// <summary>Ruft einen Bezeichner ab, der ein ActionMenuItemBase eindeutig identifiziert.</summary>
    public override string Key
    {
        // The fallback key, e.g. "StaticItem_4", comes from this class's own counter. Its numbers
        // can overlap those of other item types, but the prefixes keep the keys distinct.
        get => base.Key ?? $"StaticItem_{Index}";
        set
        {
            // Re-setting the same key is allowed. A differing key throws NotSupportedException, so
            // keep one key per item.
            if (base.Key == null) base.Key = value;
            else if (base.Key != value) throw new NotSupportedException("Der Key eines ActionMenuStaticItems darf nur einmal gesetzt werden.");
        }
    }

    /// <summary>Der Schlüssel für die Abhängigkeitseigenschaft.</summary>
    public object Content
    {
        // Defaults to null through the dependency property although the type is non-nullable.
        // Consumers should expect null when no content was set.
        get { return GetValue(ContentProperty); }
        set { SetValue(ContentProperty, value); }
    }

    /// <summary>Der Schlüssel für die ContentTemplate-Abhängigkeitseigenschaft.</summary>
    public DataTemplate? ContentTemplate
    {
        // Null by default. The bar then presents Content without a template.
        get { return (DataTemplate?)GetValue(ContentTemplateProperty); }
        set { SetValue(ContentTemplateProperty, value); }
    }

    /// <summary>Der Schlüssel für die SuperTip-Abhängigkeitseigenschaft.</summary>
    public object SuperTip
    {
        // Also null by default despite the non-nullable declaration.
        get { return GetValue(SuperTipProperty); }
        set { SetValue(SuperTipProperty, value); }
    }

    /// <summary>Der Index dieses Stils.</summary>
    private readonly int Index = Interlocked.Increment(ref _Index);

    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuStaticItem-Klasse.</summary>
    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ActionMenuStaticItem), new FrameworkPropertyMetadata(null));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuStaticItem-Klasse.</summary>
    public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ActionMenuStaticItem), new FrameworkPropertyMetadata(null));
    /// <summary>Registriert die Abhängigkeitseigenschaften der ActionMenuStaticItem-Klasse.</summary>
    public static readonly DependencyProperty SuperTipProperty = DependencyProperty.Register("SuperTip", typeof(object), typeof(ActionMenuStaticItem), new FrameworkPropertyMetadata(null));
}
