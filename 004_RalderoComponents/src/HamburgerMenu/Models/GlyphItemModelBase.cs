using Raldero.Components.Media;
using DevExpress.Xpf.Core;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Types;
using System;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.HamburgerMenu.Models;

/// <summary>
/// Hamburger item base class that adds support for visualstyle-aware glyph. 
/// </summary>
public abstract class GlyphItemModelBase : ItemModelBase
{
    /// <summary>
    /// Initializes a new instance of <see cref="GlyphItemModelBase"/>.
    /// </summary>
    public GlyphItemModelBase()
    {
        // The default glyph font size is 14 until a caller overrides it.
        GlyphFontSize = 14;
    }

    /// <summary>
    /// Glyph (image) of the item.
    /// </summary>
    public string Glyph
    {
        // A stored Glyph wins. Only while it is null is GlyphValueFunction evaluated, on every
        // read.
        get => GetProperty(() => Glyph) ?? GlyphValueFunction?.Invoke();
        set => SetProperty(() => Glyph, value);
    }

    /// <summary>
    /// Workaround to refresh the calc.
    /// </summary>
    public void GlyphValueChanged()
    {
        // A computed glyph has no change notification of its own. Call this whenever the inputs of
        // GlyphValueFunction change, so bindings re-read Glyph.
        RaisePropertyChanged(nameof(Glyph));
    }
    /// <summary>
    /// A function that returns the glyph (image) of the item.
    /// Use this for imagetemplates that calc the image.
    /// </summary>
    public Func<string?> GlyphValueFunction
    {
        // This function is consulted only while Glyph is null. Setting Glyph back to null
        // re-enables it.
        get => GetProperty(() =>  GlyphValueFunction);
        set =>  SetProperty(() => GlyphValueFunction, value);
    }

    /// <summary>
    /// Indicates whether the glyph is auto-generated.
    /// </summary>
    public bool IsAutoGlyph
    {
        get => GetProperty(() => IsAutoGlyph);
        set => SetProperty(() => IsAutoGlyph, value);
    }

    /// <summary>
    /// Background color of the glyph.
    /// </summary>
    public Brush GlyphBackground
    {
        get => GetProperty(() => GlyphBackground);
        set => SetProperty(() => GlyphBackground, value);
    }

    /// <summary>
    /// Foreground color of the glyph.
    /// </summary>
    public Brush GlyphForeground
    {
        get => GetProperty(() => GlyphForeground);
        set => SetValue(value, () =>
        {
            RaisePropertyChanged(nameof(GlyphBorderBrush));
        });
    }

    /// <summary>
    /// Font size of the glyph.
    /// </summary>
    public double GlyphFontSize
    {
        get => GetProperty(() => GlyphFontSize);
        set => SetValue(value);
    }

    /// <summary>
    /// A border-brush that is always visible on top of the background of the glyph, darker in lightmode etc.
    /// Used for selectionmode.
    /// </summary>
    public Brush GlyphBorderBrush
    {
        get
        {
            // ?? binds tighter than ?:, so an unknown theme (null) is treated as light. Example:
            // light or unknown darkens the background by 0.4; dark brightens it by 0.4.
            var shade = 0.4;
            return GlyphBackground.SetBrightness(StaticProperties.IsLightTheme ?? true ? -shade : shade);
        }
    }

    /// <summary>
    /// Auto glyph type.
    /// </summary>
    public AutoIconGeometryType AutoGlyphType
    {
        get => GetProperty(() => AutoGlyphType);
        set => SetProperty(() => AutoGlyphType, value);
    }

    /// <summary>
    /// Border thickness for autogeneration.
    /// </summary>
    public Thickness GlyphBorderThickness
    {
        get => GetProperty(() => GlyphBorderThickness);
        set => SetProperty(() => GlyphBorderThickness, value);
    }

    /// <summary>
    /// Corner radius for autogeneration.
    /// </summary>
    public CornerRadius GlyphCornerRadius
    {
        get => GetProperty(() => GlyphCornerRadius);
        set => SetProperty(() => GlyphCornerRadius, value);
    }

    /// <summary>
    /// Font weight for autogeneration.
    /// </summary>
    public FontWeight GlyphFontWeight
    {
        get => GetProperty(() => GlyphFontWeight);
        set => SetProperty(() => GlyphFontWeight, value);
    }
}
