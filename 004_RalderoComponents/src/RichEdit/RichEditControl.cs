/*
 * Wraps the DevExpress WPF rich-text editor so a document is shown with theme-adjusted colors,
 * while each save passes through a color round trip. Lifecycle events and the shared ThemeChanged
 * event convert the open document through the theme helper, and the Loaded/Unloaded pair detaches
 * and reattaches that static subscription. Before and after a save, ColorCorrection recolors the
 * document in two phases. First the ConvertColorsForTheme overloads queue recolor actions into
 * ColorReplacements; bitmaps are the exception and are recolored at once. Then InvertColors
 * replays the queue inside one BeginUpdate/EndUpdate and clears it. AreColorsInverted keeps the
 * two directions alternating, and the static themeColorsMapping pairs each original color with its
 * themed one for every instance.
 */
using System.Windows;

namespace Raldero.Components.RichEdit;

public class RichEditControl : DevExpress.Xpf.RichEdit.RichEditControl
{
    /// <summary>
    /// Queue of pending recolor actions filled by the ConvertColorsForTheme overloads; InvertColors
    /// runs each entry with its SourceColor and then clears it, so it is empty between corrections.
    /// </summary>
    public Raldero.Components.SpreadsheetControl.ColorReplacementList ColorReplacements = new();

    /// <summary>
    /// Defaults to true; when false, ColorCorrection does nothing and the document is saved with
    /// whatever colors it currently holds.
    /// </summary>
    public static readonly DependencyProperty UseThemeAdjustmentProperty =
        System.Windows.DependencyProperty.Register("UseThemeAdjustment", typeof(bool), typeof(RichEditControl), new PropertyMetadata(true));

    /// <summary>
    /// Direction guard for InvertColors: while false, only a call with invert false runs, and it
    /// sets the flag to true; while true, only a call with invert true runs, and it sets the flag
    /// back to false. Loading or unloading a document resets it to false.
    /// </summary>
    public bool AreColorsInverted = false;

    public RichEditControl()
    {
        // Images are written into HTML exports instead of being referenced as separate files.
        ExportOptions.HtmlOptions.EmbedImages = true;
        // The helper must exist before AddEvents, since the ThemeChanged and document handlers
        // route through it.
        ControlThemeHelper = new Raldero.Components.Helpers.RichEditThemeHelper(this);

        AddEvents();
    }

    public Raldero.Components.Helpers.RichEditThemeHelper ControlThemeHelper { get; }

    public override DevExpress.XtraRichEdit.Commands.RichEditCommand CreateCommand(DevExpress.XtraRichEdit.Commands.RichEditCommandId commandId)
    {
        // Only the copy-selection command is swapped for CopyCommandFix, built with this control;
        // every other command id comes from the base editor.
        if (commandId == DevExpress.XtraRichEdit.Commands.RichEditCommandId.CopySelection)
        {
            return new CopyCommandFix(this);
        }

        return base.CreateCommand(commandId);
    }

    public bool UseThemeAdjustment
    {
        get { return (bool)GetValue(UseThemeAdjustmentProperty); }
        set { SetValue(UseThemeAdjustmentProperty, value); }
    }

    private void AddEvents()
    {
        // Subscribed once here; Unloaded removes it and Loaded adds it back only after a removal,
        // so the control holds at most one subscription at a time.
        StaticProperties.ThemeChanged += ThemeChanged;
        DocumentLoaded += ThisDocumentLoaded;
        InitializeDocument += ThisInitializeDocument;
        ActiveViewChanged += ThisActiveViewChanged;
        EmptyDocumentCreated += ThisEmptyDocumentCreated;
        Loaded += ThisLoaded;
        Unloaded += ThisUnloaded;
    }

    private bool isThemeUnsubscribed = false;

    private void ThisUnloaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // A static event keeps a reference to this control after it leaves the visual tree; the
        // flag tells ThisLoaded to subscribe again.
        StaticProperties.ThemeChanged -= ThemeChanged;
        isThemeUnsubscribed = true;
    }

    private void ThisLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // The first Loaded after construction finds the subscription from AddEvents already in
        // place and returns, avoiding a second handler.
        if (!isThemeUnsubscribed) return;

        isThemeUnsubscribed = false;
        StaticProperties.ThemeChanged += ThemeChanged;
        // Theme changes raised while unloaded were not received, so the open document is converted
        // again on return.
        if (Document != null) ConvertToCorrectMode();
    }

    /// <summary>
    /// Static and therefore shared by every RichEditControl: pairs an original color, the key, with
    /// the color GetThemedColor produced for it, so GetColorPendant can map in either direction.
    /// ThemeChanged on any instance clears it for all of them.
    /// </summary>
    private static Infrastructure.Collections.PairDictionary<System.Drawing.Color, System.Drawing.Color> themeColorsMapping = new();

    private void ThemeChanged(object sender, EventArgs e)
    {
        // Cleared before converting because the cached themed colors belong to the previous theme.
        themeColorsMapping.Clear();
        if (Document == null) return;
        ConvertToCorrectMode();
    }

    private bool IsDocumentLoaded = false;

    private void ThisDocumentLoaded(object sender, EventArgs e)
    {
        // Only the first DocumentLoaded after a reset clears AreColorsInverted; conversion of the
        // document comes from InitializeDocument or SignalDocumentLoaded, not from here.
        if (IsDocumentLoaded) return;

        IsDocumentLoaded = true;
        AreColorsInverted = false;
    }

    public void SignalDocumentLoaded()
    {
        // External counterpart of DocumentLoaded that also converts the document; it is ignored
        // while a document is marked loaded, until SignalDocumentUnloaded clears the mark.
        if (IsDocumentLoaded) return;

        IsDocumentLoaded = true;
        ConvertToCorrectMode();
    }

    public void SignalDocumentUnloaded()
    {
        // Resetting both flags lets the next load, from either the event or SignalDocumentLoaded,
        // be handled as a first load again.
        AreColorsInverted = false;
        IsDocumentLoaded = false;
    }

    private void ThisInitializeDocument(object sender, EventArgs e)
    {
        ConvertToCorrectMode();
    }

    private void ThisActiveViewChanged(object sender, EventArgs e)
    {
        // These settings live on the view object, so they are applied to whichever view becomes
        // active.
        DefaultViewSettings();
    }

    protected void ThisEmptyDocumentCreated(object sender, EventArgs e)
    {
        // A new blank document gets the current theme from ThemeConverter; comparing IsDarkTheme
        // with true treats a null value as not dark.
        ThemeConverter.ApplyThemeToDocument(Document, StaticProperties.IsDarkTheme == true);
    }

    /// <summary>
    /// Every SaveDocument and SaveDocumentAs overload uses the same sandwich.
    /// ColorCorrection(false) writes the document's own colors back, the base call saves them, and
    /// ColorCorrection(true) reapplies the theme for editing. If the base call throws, the second
    /// step does not run, except in the file-name overload, where it always runs.
    /// </summary>
    public override bool SaveDocument()
    {
        ColorCorrection(false);
        var result = base.SaveDocument();
        ColorCorrection(true);
        return result;
    }

    public override void SaveDocument(string fileName, DevExpress.XtraRichEdit.DocumentFormat documentFormat)
    {
        ColorCorrection(false);
        try
        {
            base.SaveDocument(fileName, documentFormat);
        }
        finally
        {
            ColorCorrection(true);
        }
    }

    public override void SaveDocument(System.IO.Stream stream, DevExpress.XtraRichEdit.DocumentFormat documentFormat)
    {
        // GetUnthemedContent saves through this overload, so its output gets the same color round
        // trip.
        ColorCorrection(false);
        base.SaveDocument(stream, documentFormat);
        ColorCorrection(true);
    }

    public override bool SaveDocument(System.Windows.Forms.IWin32Window parent)
    {
        ColorCorrection(false);
        var result = base.SaveDocument(parent);
        ColorCorrection(true);
        return result;
    }

    public override void SaveDocumentAs()
    {
        ColorCorrection(false);
        base.SaveDocumentAs();
        ColorCorrection(true);
    }

    public override void SaveDocumentAs(System.Windows.Forms.IWin32Window parent)
    {
        ColorCorrection(false);
        base.SaveDocumentAs(parent);
        ColorCorrection(true);
    }

    private void ConvertToCorrectMode()
    {
        ControlThemeHelper.ConvertDocumentToCorrectMode();
    }

    private void ColorCorrection(bool revert)
    {
        // Nothing happens unless theme adjustment is on, the theme is dark (a null IsDarkTheme
        // counts as not dark) and a document exists, so saves outside the dark theme keep colors
        // as they are.
        if (UseThemeAdjustment)
        {
            if (StaticProperties.IsDarkTheme == true && Document != null)
            {
                InvertColors(Document, revert);
            }
        }
    }

    private void InvertColors(DevExpress.XtraRichEdit.API.Native.Document doc, bool invert)
    {
        // Example: with AreColorsInverted false, ColorCorrection(false) passes invert false, which
        // is allowed, runs, and sets the flag to true; the following ColorCorrection(true) is
        // allowed and sets it back to false. A repeated call in the same direction returns here,
        // so colors are not mapped twice in a row.
        if (AreColorsInverted != invert) return;

        // First pass: each element the DocumentIterator returns accepts a ThemingDocumentVisitor
        // carrying this control and the direction.
        var visitor = new ThemingDocumentVisitor(this, invert);

        var iterator = new DevExpress.XtraRichEdit.API.Native.DocumentIterator(Document, true);

        while (iterator.MoveNext())
        {
            if (iterator.Current != null)
            {
                iterator.Current.Accept(visitor);
            }
        }

        // Second pass only queues actions in ColorReplacements, apart from bitmap pixels, which
        // change immediately; styles, defaults and shapes keep their colors until the loop below.
        ConvertColorsForTheme(doc, invert);

        // The queued actions run between BeginUpdate and EndUpdate so the editor takes all
        // recolors as one batch.
        BeginUpdate();
        foreach (var item in ColorReplacements)
        {
            item.ReplacementAction(item.SourceColor);
        }
        EndUpdate();

        // Set only after the replay finishes; if an action throws, both the flag and the queue
        // keep their previous state.
        AreColorsInverted = !invert;

        // Clearing here keeps entries from one correction from being replayed by the next.
        ColorReplacements.Clear();
    }

    private void DefaultViewSettings()
    {
        if (ActiveView != null)
        {
            // AdjustColorsToSkins is set on any active view, print layout included, before the
            // type checks.
            ActiveView.AdjustColorsToSkins = true;
        }

        // Print layout returns here unchanged; only the simple view gets the 4, 2, 4, 2 padding
        // below.
        if (ActiveView is DevExpress.Xpf.RichEdit.Views.XpfPrintLayoutView) return;

        if (ActiveView is DevExpress.Xpf.RichEdit.Views.XpfSimpleView spv)
        {
            spv.Padding = new DevExpress.Portable.PortablePadding(4, 2, 4, 2);
        }

    }

    #region Colors

    /// <summary>
    /// Covers the theme, the document defaults, the paragraph, character and table style
    /// collections, images and shapes; sections and paragraph bodies are not reached from this
    /// overload.
    /// </summary>
    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.Document doc, bool invert)
    {
        ConvertColorsForTheme(doc.Theme, invert);
        ConvertColorsForTheme(doc.DefaultCharacterProperties, invert);
        ConvertColorsForTheme(doc.DefaultParagraphProperties, invert);
        ConvertColorsForTheme(doc.DefaultTableProperties, invert);
        ConvertColorsForTheme(doc.ParagraphStyles, invert);
        ConvertColorsForTheme(doc.CharacterStyles, invert);
        ConvertColorsForTheme(doc.TableStyles, invert);
        ConvertColorsForTheme(doc.Images, invert);
        ConvertColorsForTheme(doc.Shapes, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.SectionCollection sections, bool invert)
    {
        foreach (var section in sections)
        {
            ConvertColorsForTheme(section, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.Section section, bool invert)
    {
        if (section == null) return;

        ConvertColorsForTheme(section.Paragraphs, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ReadOnlyParagraphCollection paragraphs, bool invert)
    {
        foreach (var paragrah in paragraphs)
        {
            ConvertColorsForTheme(paragrah, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ShapeCollection shapes, bool invert)
    {
        foreach (var shape in shapes)
        {
            ConvertColorsForTheme(shape, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.Shape shape, bool invert)
    {
        ConvertColorsForTheme(shape.Fill, invert);
        ConvertColorsForTheme(shape.Line, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ShapeLine line, bool invert)
    {
        if (line == null) return;

        // Each queued action compares the live color with the color captured when it was queued
        // and recolors only on a match, so a property already changed by an earlier entry is not
        // mapped a second time.
        ColorReplacements.Add(line.Color, c =>
        {
            if (line.Color == c)
            {
                line.Color = GetColorPendant(c, invert);
            }
        });

        // The line's own fill is queued after its color.
        ConvertColorsForTheme(line.Fill, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.LineFillFormat fill, bool invert)
    {
        if (fill == null) return;

        // Only pattern, solid and gradient fills are queued; any other fill type adds nothing.
        switch (fill.FillType)
        {
            case DevExpress.XtraRichEdit.API.Native.FillType.Pattern:
                // Keyed on the foreground color, but the action rebuilds the pattern with both the
                // foreground and the background mapped.
                ColorReplacements.Add(fill.PatternFill.ForegroundColor, c =>
                {
                    if (fill.PatternFill.ForegroundColor == c)
                    {
                        fill.SetPatternFill
                        (
                            fill.PatternFill.Pattern,
                            GetColorPendant(fill.PatternFill.ForegroundColor, invert),
                            GetColorPendant(fill.PatternFill.BackgroundColor, invert)
                        );
                    }
                });
                break;
            case DevExpress.XtraRichEdit.API.Native.FillType.Solid:
                ColorReplacements.Add(fill.SolidFill.Color, c =>
                {
                    if (fill.SolidFill.Color == c)
                    {
                        fill.SetSolidFill
                        (
                            GetColorPendant(c, invert)
                        );
                    }
                });
                break;
            case DevExpress.XtraRichEdit.API.Native.FillType.Gradient:
                // Keyed on the first gradient stop; the action maps every stop while keeping each
                // position and the gradient type. First() throws if the gradient has no stops.
                ColorReplacements.Add(fill.GradientFill.GradientStops.First().Color, c =>
                {
                    if (fill.GradientFill.GradientStops.First().Color == c)
                    {
                        fill.SetGradientFill
                        (
                            fill.GradientFill.GradientType,
                            fill.GradientFill.GradientStops
                                .Select(s => new DevExpress.XtraRichEdit.API.Native.GradientStop(s.Position, GetColorPendant(s.Color, invert)))
                                .ToArray()
                        );
                    }
                });
                break;
            default:
                break;
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ShapeFill fill, bool invert)
    {
        if (fill == null) return;
        // Unlike the line fill overload, a shape fill also queues its base Color before the
        // type-specific colors.
        ColorReplacements.Add(fill.Color, c =>
        {
            if (fill.Color == c)
            {
                fill.Color = GetColorPendant(c, invert);
            }
        });

        switch (fill.FillType)
        {
            case DevExpress.XtraRichEdit.API.Native.FillType.Pattern:
                ColorReplacements.Add(fill.PatternFill.ForegroundColor, c =>
                {
                    if (fill.PatternFill.ForegroundColor == c)
                    {
                        fill.SetPatternFill
                        (
                            fill.PatternFill.Pattern,
                            GetColorPendant(fill.PatternFill.ForegroundColor, invert),
                            GetColorPendant(fill.PatternFill.BackgroundColor, invert)
                        );
                    }
                });
                break;
            case DevExpress.XtraRichEdit.API.Native.FillType.Solid:
                ColorReplacements.Add(fill.SolidFill.Color, c =>
                {
                    if (fill.SolidFill.Color == c)
                    {
                        fill.SetSolidFill
                        (
                            GetColorPendant(c, invert)
                        );
                    }
                });
                break;
            case DevExpress.XtraRichEdit.API.Native.FillType.Gradient:
                ColorReplacements.Add(fill.GradientFill.GradientStops.First().Color, c =>
                {
                    if (fill.GradientFill.GradientStops.First().Color == c)
                    {
                        fill.SetGradientFill
                        (
                            fill.GradientFill.GradientType,
                            fill.GradientFill.GradientStops
                                .Select(s => new DevExpress.XtraRichEdit.API.Native.GradientStop(s.Position, GetColorPendant(s.Color, invert)))
                                .ToArray()
                        );
                    }
                });
                break;
            default:
                break;
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.DocumentImageCollection images, bool invert)
    {
        foreach (var image in images)
        {
            ConvertColorsForTheme(image.Image.NativeImage, invert);
        }
    }

    internal void ConvertColorsForTheme(System.Drawing.Image image, bool invert)
    {
        // Dispatches on the runtime image type; an image that is neither a Bitmap nor a Metafile
        // is left as is.
        if (image is System.Drawing.Bitmap bmp)
        {
            ConvertColorsForTheme(bmp, invert);
        }
        else if (image is System.Drawing.Imaging.Metafile wmf)
        {
            ConvertColorsForTheme(wmf, invert);
        }
    }

    internal void ConvertColorsForTheme(System.Drawing.Imaging.Metafile image, bool invert)
    {
        // Metafile colors are handled through palette entries only, each one tested by
        // IsColorToProceed before it is mapped.
        for (int i = 0; i < image.Palette.Entries.Length; i++)
        {
            if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed
                    (image.Palette.Entries[i]))
            {
                image.Palette.Entries[i] =
                    GetColorPendant(image.Palette.Entries[i], invert);
            }
        }
    }

    internal void ConvertColorsForTheme(System.Drawing.Bitmap image, bool invert)
    {
        if (image == null) return;

        // Unlike the other overloads, pixels are recolored immediately rather than queued, with
        // one GetPixel and at most one SetPixel per pixel: a 200 by 100 image makes 20,000 reads
        // and up to 20,000 writes.
        for (int i = 0; i < image.Width; i++)
        {
            for (int j = 0; j < image.Height; j++)
            {
                var color = image.GetPixel(i, j);
                if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(color))
                {
                    var invertedColor = GetColorPendant(color, invert);
                    image.SetPixel(i, j, invertedColor);
                }
            }
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.DocumentImage image, bool invert)
    {
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ParagraphCollection paragraphs, bool invert)
    {
        foreach (var item in paragraphs)
        {
            // Each paragraph's range is opened for paragraph and for character updates, and each
            // matching End call is queued after that paragraph's color entries, so it runs during
            // the replay rather than here.
            var pp = Document.BeginUpdateParagraphs(item.Range);
            ConvertColorsForTheme(item, invert);
            ColorReplacements.Add(ignored =>
            {
                Document.EndUpdateParagraphs(pp);
            });

            var cp = Document.BeginUpdateCharacters(item.Range);
            // The character properties of the whole paragraph range go through the
            // CharacterPropertiesBase overload.
            ConvertColorsForTheme(cp, invert);
            ColorReplacements.Add(ignored =>
            {
                Document.EndUpdateCharacters(cp);
            });
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.Paragraph paragraph, bool invert)
    {
        // Only a back color that IsColorToProceed accepts is queued; the paragraph's style is
        // processed next in either case.
        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(paragraph.BackColor))
        {
            ColorReplacements.Add(paragraph.BackColor, c =>
            {
                if (c == paragraph.BackColor)
                {
                    paragraph.BackColor = GetColorPendant(c, invert);
                }
            });
        }

        ConvertColorsForTheme(paragraph.Style, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.TableStyleCollection styles, bool invert)
    {
        foreach (var item in styles)
        {
            ConvertColorsForTheme(item, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.CharacterStyleCollection styles, bool invert)
    {
        if (styles == null) return;

        foreach (var item in styles)
        {
            ConvertColorsForTheme(item, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ParagraphStyleCollection styles, bool invert)
    {
        if (styles == null) return;

        foreach (var item in styles)
        {
            ConvertColorsForTheme(item, invert);
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ParagraphStyle style, bool invert)
    {
        if (style == null) return;

        // A paragraph style carries both paragraph and character formatting, so it is run through
        // both property overloads.
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.ParagraphPropertiesBase, invert);
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.CharacterPropertiesBase, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.ParagraphPropertiesBase style, bool invert)
    {
        if (style == null) return;

        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.BackColor))
        {
            // A null BackColor is queued under default, the same value GetColorPendant substitutes
            // for null.
            ColorReplacements.Add(style.BackColor ?? default, c =>
            {
                if (c == style.BackColor)
                {
                    style.BackColor = GetColorPendant(c, invert);
                }
            });
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.CharacterStyle style, bool invert)
    {
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.CharacterPropertiesBase, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.CharacterPropertiesBase style, bool invert)
    {
        if (style == null) return;

        // Back, fore, highlight and underline colors are each tested and queued separately, so one
        // style can add up to four entries.
        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.BackColor))
        {
            ColorReplacements.Add(style.BackColor ?? default, c =>
            {
                if (c == style.BackColor)
                {
                    style.BackColor = GetColorPendant(c, invert);
                }
            });
        }
        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.ForeColor))
        {
            ColorReplacements.Add(style.ForeColor ?? default, c =>
            {
                if (c == style.ForeColor)
                {
                    style.ForeColor = GetColorPendant(c, invert);
                }
            });
        }

        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.HighlightColor))
        {
            ColorReplacements.Add(style.HighlightColor ?? default, c =>
            {
                if (c == style.HighlightColor)
                {
                    style.HighlightColor = GetColorPendant(c, invert);
                }
            });
        }

        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.UnderlineColor))
        {
            ColorReplacements.Add(style.UnderlineColor ?? default, c =>
            {
                if (c == style.UnderlineColor)
                {
                    style.UnderlineColor = GetColorPendant(c, invert);
                }
            });
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.TableStyle style, bool invert)
    {
        if (style == null) return;

        // The table style is passed to all four property overloads through these casts; as yields
        // null for any type the style does not implement.
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.CharacterPropertiesBase, invert);
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.ParagraphPropertiesBase, invert);
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.TablePropertiesBase, invert);
        ConvertColorsForTheme(style as DevExpress.XtraRichEdit.API.Native.TableCellPropertiesBase, invert);
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.TableCellPropertiesBase style, bool invert)
    {
        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.CellBackgroundColor))
        {
            ColorReplacements.Add(style.CellBackgroundColor ?? default, c =>
            {
                if (c == style.CellBackgroundColor)
                {
                    style.CellBackgroundColor = GetColorPendant(c, invert);
                }
            });
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.TablePropertiesBase style, bool invert)
    {
        if (Raldero.Components.SpreadsheetControl.ColorReplacementList.IsColorToProceed(style.TableBackgroundColor))
        {
            ColorReplacements.Add(style.TableBackgroundColor ?? default, c =>
            {
                if (c == style.TableBackgroundColor)
                {
                    style.TableBackgroundColor = GetColorPendant(c, invert);
                }
            });
        }
    }

    internal void ConvertColorsForTheme(DevExpress.XtraRichEdit.API.Native.IDocumentTheme theme, bool invert)
    {
    }

    internal System.Drawing.Color GetColorPendant(System.Drawing.Color? color, bool invert)
    {
        // With invert false, the color is looked up in themeColorsMapping and, the first time it
        // is seen, GetThemedColor(color, true) is stored as its pair; with invert true, GetKey
        // returns the color that was paired with this value. Example: if Black was first mapped to
        // a themed color T, a later call with T and invert true yields Black. A null color is
        // treated as default.
        var value = invert ?
                       themeColorsMapping.GetKey(color ?? default) :
                       themeColorsMapping.GetOrAdd(color ?? default, c => Media.ColorHelper.GetThemedColor(c, true));

        return value;
    }

    #endregion Colors

    /// <summary>
    /// Converts the document to an unthemed color.
    /// Version that with a custom format.
    /// </summary>
    /// <param name="format"> The format to save the document. </param>
    /// <returns> The unthemed content as a string. </returns>

    public string GetUnthemedContent(DevExpress.XtraRichEdit.DocumentFormat format)
    {
        using var stream = new System.IO.MemoryStream();
        SaveDocument(stream, format);
        // Saving leaves the stream positioned at its end, so it is rewound before reading.
        stream.Position = 0;
        // StreamReader decodes the saved bytes as text, using a byte-order mark if present and
        // UTF-8 otherwise.
        using var reader = new System.IO.StreamReader(stream);
        return reader.ReadToEnd();
    }
}
