/*
 * Shows a bar item link's glyph in two flat colors by swapping its glyph template for a recolored
 * copy. CreateMonochromeTemplate serializes the template to XAML text, rewrites stroke and border
 * colors to MonochromeForeground and fill and background colors to MonochromeBackground, and loads
 * the text back as a new template. OnAttached stores the original and applies the copy,
 * LayoutUpdated puts the copy back when the control shows another template, and OnDetaching
 * restores the original. A change of either color rebuilds the copy from the stored original.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Text.RegularExpressions;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Bars;
using Raldero.Images;

namespace Priletra.clip.Common.XamlHelpers;
public class BarItemLinkMonochromeBahavior : Behavior<LightweightBarItemLinkControl>
{
    public Brush MonochromeBackground
    {
        get => GetValue(MonochromeBackgroundProperty) as Brush;
        set => SetValue(MonochromeBackgroundProperty, value);
    }

    public Brush MonochromeForeground
    {
        get => GetValue(MonochromeForegroundProperty) as Brush;
        set => SetValue(MonochromeForegroundProperty, value);
    }

    public static readonly DependencyProperty MonochromeBackgroundProperty =
        DependencyProperty.Register(nameof(MonochromeBackground), typeof(Brush), typeof(BarItemLinkMonochromeBahavior), 
                                    new FrameworkPropertyMetadata(Brushes.Transparent, MonochromeColorChanged));

    public static readonly DependencyProperty MonochromeForegroundProperty =
        DependencyProperty.Register(nameof(MonochromeForeground), typeof(Brush), typeof(BarItemLinkMonochromeBahavior), 
                                    new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender, MonochromeColorChanged));

    private const string ForegroundRegExPattern = "(?<Tag>(Stroke|Borderbrush))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"";

    private const string BackgroundRegExPattern = "(?<Tag>(Fill|Background))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"";

    /// <summary>
    /// Tag captures the attribute name and Color the quoted value; IgnoreCase lets BorderBrush
    /// match as well.
    /// </summary>
    private static readonly Regex ChangeForegroundRegex = new Regex("(?<Tag>(Stroke|Borderbrush))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

    private static readonly Regex ChangeBackgroundRegex = new Regex("(?<Tag>(Fill|Background))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

    /// <summary>
    /// The glyph template the control had before recoloring; every rebuild starts from it, and
    /// OnDetaching restores it.
    /// </summary>
    protected DataTemplate OriginTemplate;

    protected DataTemplate MonochromIconTemplate;
    /// <summary>
    /// Set while CheckUnappliedMonochromeValues rebuilds, so MonochromeColorChanged ignores changes
    /// that arrive meanwhile.
    /// </summary>
    protected bool IsChangingIconTemplateInternal;

    protected override void OnAttached()
    {
        base.OnAttached();

        OriginTemplate = AssociatedObject.ActualGlyphTemplate;
        AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;

        // If the control has no template yet, LayoutUpdated picks up the original once it has one.
        if (OriginTemplate is not null)
        {
            AssociatedObject.ActualGlyphTemplate = MonochromIconTemplate = CreateMonochromeTemplate(OriginTemplate);
        }
    }

    private void AssociatedObject_LayoutUpdated(object sender, EventArgs e)
    {
        var template = AssociatedObject.ActualGlyphTemplate;

        // Returning early on the own copy keeps this handler, which runs after every layout pass,
        // from rebuilding each time.
        if (template is null || template == MonochromIconTemplate)
            return;

        OriginTemplate ??= AssociatedObject.ActualGlyphTemplate;
        // Once an original is stored, a different template is not kept: the cached copy is put
        // back, or built from the stored original if there is none yet.
        AssociatedObject.ActualGlyphTemplate = MonochromIconTemplate ?? (MonochromIconTemplate = CreateMonochromeTemplate(OriginTemplate));
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        // Unhooked first so that later layout passes no longer replace the restored original.
        AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
        if (AssociatedObject is not null && OriginTemplate is not null)
        {
            AssociatedObject.ActualGlyphTemplate = OriginTemplate;
        }
    }

    protected static void CheckUnappliedMonochromeValues(BarItemLinkMonochromeBahavior that, bool? HasChanges = null)
    {
        that.IsChangingIconTemplateInternal = true;
        if (HasChanges == true)
        {
            that.MonochromIconTemplate = null;
        }

        // The copy is built from the original, not from the current copy, so each color change
        // starts again from the original colors.
        that.MonochromIconTemplate = that.CreateMonochromeTemplate(that.OriginTemplate);
        that.AssociatedObject.ActualGlyphTemplate = that.MonochromIconTemplate;

        that.IsChangingIconTemplateInternal = false;
    }

    protected DataTemplate CreateMonochromeTemplate(DataTemplate? template)
    {
        if (template is null) return null;

        var xaml = XamlWriter.Save(template);

        var foregroundMatches = ChangeForegroundRegex.Matches(xaml);
        // The converter turns the brush's color into attribute text, so the rewritten XAML holds a
        // literal color value.
        var foregroundColorString = ColorStringToColorConverter.Instance.ConvertBack(MonochromeForeground.ToSolidColorBrush().Color);
        foreach (Match match in foregroundMatches)
        {
            if (match.Success)
            {
                var originalColor = match.Groups["Color"].Value;
                // Empty and Transparent values are left as they are so see-through parts stay
                // see-through. Example: Stroke="Transparent" stays, while Stroke="Red" becomes
                // Stroke="X", where X is the text for MonochromeForeground's color.
                if (!string.IsNullOrEmpty(originalColor) && originalColor != "Transparent")
                {
                    // Every colored attribute with this tag name is rewritten, not only the matched one,
                    // so later matches of the same tag find their color already replaced.
                    var replaceRegex = new Regex($"(?<Tag>({match.Groups["Tag"].Value}))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    xaml = replaceRegex.Replace(xaml, m => string.IsNullOrEmpty(m.Groups["Color"].Value) || m.Groups["Color"].Value == "Transparent" ? m.Value : $"{match.Groups["Tag"].Value}=\"{foregroundColorString}\"");
                }
            }
        }

        var backgroundMatches = ChangeBackgroundRegex.Matches(xaml);
        var backgroundColorString = ColorStringToColorConverter.Instance.ConvertBack(MonochromeBackground.ToSolidColorBrush().Color);
        foreach (Match match in backgroundMatches)
        {
            if (match.Success)
            {
                var originalColor = match.Groups["Color"].Value;
                if (!string.IsNullOrEmpty(originalColor) && originalColor != "Transparent")
                {
                    var replaceRegex = new Regex($"(?<Tag>({match.Groups["Tag"].Value}))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    xaml = replaceRegex.Replace(xaml, m => string.IsNullOrEmpty(m.Groups["Color"].Value) || m.Groups["Color"].Value == "Transparent" ? m.Value : $"{match.Groups["Tag"].Value}=\"{backgroundColorString}\"");
                }
            }
        }

        // XamlReader parses the rewritten text into a new template object that is separate from
        // the original.
        var xmlByte = Encoding.ASCII.GetBytes(xaml);
        using var stream = new MemoryStream(xmlByte);

        return (DataTemplate)XamlReader.Load(stream);
    }

    private static void MonochromeColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Acts only when the value really changes and the behavior is attached with a known
        // original; before attaching, OnAttached uses whatever colors are current.
        if (e.OldValue is not null && e.OldValue != e.NewValue)
        {
            if (d is BarItemLinkMonochromeBahavior that && !that.IsChangingIconTemplateInternal)
            {
                if (that.OriginTemplate is not null && that.AssociatedObject is not null)
                {
                    CheckUnappliedMonochromeValues(that, true);
                }
            }
        }
    }
}
