/*
 * Builds WPF glyph data for one text once. The constructor takes the system message font at the
 * requested weight, maps each character to a glyph index and an advance width, trims the text to a
 * width with an ellipsis and keeps the lists. BuildGlyphRun then only wraps these lists in a
 * GlyphRun at a given origin and skips text outside the drawing rectangle. Split cuts the lists
 * into factories that share the font settings, and every use refreshes LastUsed.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Priletra.life.Aw;

/// <summary>
/// Turns a text into the glyph data of one font size and weight once, so that the grid draws it as
/// glyph runs without laying it out again. Factories are cached by <see cref="Identifier"/>.
/// </summary>
public class TextToGlyphFactory
{
    /// <summary>Default for factories created without their own choice: positions snap to whole pixels.</summary>
    public static bool FastTextRender { get; set; }

    /// <summary>
    /// Joins size|bold|trim|text with invariant numbers, so 12, true, NaN and "Mo" give
    /// "12|True|NaN|Mo". The text comes last, so a '|' inside it cannot shift the other fields.
    /// UseFastTextRender is not part of the key.
    /// </summary>
    public static string CalcIdentifier(string Text, double Size, bool Bold, double TrimToWidth)
        => $"{Size.ToString(CultureInfo.InvariantCulture)}|{Bold}|{TrimToWidth.ToString(CultureInfo.InvariantCulture)}|{Text}";

    public string Identifier { get; }
    public DateTime LastUsed { get; set; } = DateTime.Now;
    /// <summary>
    /// Width is the sum of the kept advance widths; height is the em size, not a measured line
    /// height.
    /// </summary>
    public Size Size { get; protected set; }
    public bool Bold { get; set; }
    public bool UseFastTextRender { get; set; }

    public GlyphTypeface? TypeFace { get; set; }
    public double FontRenderingEmSize { get; set; }
    public float PixelsPerDip { get; set; } = 1f;
    public int BidiLevel { get; set; }
    public bool IsSideways { get; set; }
    public string? DeviceFontName { get; set; }
    public XmlLanguage? Language { get; set; }
    public IList<char>? Characters { get; set; }
    public IList<double>? AdvanceWidths { get; set; }
    public IList<bool>? CaretStops { get; set; }
    public IList<ushort>? ClusterMap { get; set; }
    public IList<ushort>? GlyphIndices { get; set; }
    public IList<Point>? GlyphOffsets { get; set; }

    public TextToGlyphFactory(string Text, double Size, bool Bold, double TrimToWidth, bool? UseFastTextRender)
    {
        Identifier = CalcIdentifier(Text, Size, Bold, TrimToWidth);
        this.Bold = Bold;
        // Null takes the static default as it is at this moment; a later change to FastTextRender
        // does not affect this instance.
        this.UseFastTextRender = UseFastTextRender ?? FastTextRender;
        FontRenderingEmSize = Size;
        Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        if (Application.Current?.MainWindow is Visual Window)
            PixelsPerDip = (float)VisualTreeHelper.GetDpi(Window).PixelsPerDip;
        // If the message font yields no glyph typeface, TypeFace stays null, every glyph gets
        // index 0 and width 0, and BuildGlyphRun draws nothing.
        new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, Bold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal)
            .TryGetGlyphTypeface(out var GlyphTypeface);
        TypeFace = GlyphTypeface;

        var Chars = new List<char>();
        var Widths = new List<double>();
        var Indices = new List<ushort>();
        // Unmapped characters fall back to glyph 0. Advance widths are in em units, so a width of
        // 0.5 at size 12 becomes 6.
        void Add(char C)
        {
            if (TypeFace == null || !TypeFace.CharacterToGlyphMap.TryGetValue(C, out ushort Index))
                Index = 0;
            Chars.Add(C);
            Indices.Add(Index);
            Widths.Add(TypeFace == null ? 0 : TypeFace.AdvanceWidths[Index] * Size);
        }
        foreach (char C in Text ?? "")
            Add(C);
        // Too long: cut off and end with an ellipsis, so the text fits TrimToWidth.
        if (!double.IsNaN(TrimToWidth) && Widths.Sum() > TrimToWidth)
        {
            Add('…');
            // Removes the character just before the ellipsis until the text fits. For widths 6, 6,
            // 6 plus an ellipsis of 8 against 14, the sum goes 26, 20, 14 and stops with one
            // character and the ellipsis. Count > 1 keeps the ellipsis itself.
            while (Chars.Count > 1 && Widths.Sum() > TrimToWidth)
            {
                Chars.RemoveAt(Chars.Count - 2);
                Widths.RemoveAt(Widths.Count - 2);
                Indices.RemoveAt(Indices.Count - 2);
            }
            // Even the ellipsis alone is too wide, so nothing is drawn. Only Chars is cleared,
            // which is why the lists below are cut to Chars.Count.
            if (Widths.Sum() > TrimToWidth)
                Chars.Clear();
        }
        Characters = Chars;
        AdvanceWidths = Widths.Take(Chars.Count).ToList();
        GlyphIndices = Indices.Take(Chars.Count).ToList();
        ClusterMap = Enumerable.Range(0, Chars.Count).Select(i => (ushort)i).ToList();
        this.Size = new Size(AdvanceWidths.Sum(), Size);
    }

    /// <summary>
    /// Used by Split. The slice keeps the parent's Identifier and gets its size from the caller, so
    /// every other member must be set in the initializer.
    /// </summary>
    protected TextToGlyphFactory(string Text, Size Size)
    {
        Identifier = Text;
        this.Size = Size;
    }

    /// <summary>Factories for slices of this text, e.g. the month and the day of a date header.</summary>
    internal TextToGlyphFactory[] Split(Glyphpart[] Parts)
    {
        LastUsed = DateTime.Now;
        return Parts.Select(Part =>
        {
            // Clamps the slice to the stored characters: with 10 characters, Start 8 and Length 5
            // give 2, and a Start past the end gives 0. Characters must come from the public
            // constructor.
            int Length = Math.Max(0, Math.Min(Part.Length, Characters!.Count - Part.Start));
            var Widths = AdvanceWidths!.Skip(Part.Start).Take(Length).ToList();
            return new TextToGlyphFactory(Identifier, new Size(Widths.Sum(), FontRenderingEmSize))
            {
                Characters = Characters.Skip(Part.Start).Take(Length).ToList(),
                AdvanceWidths = Widths,
                GlyphIndices = GlyphIndices!.Skip(Part.Start).Take(Length).ToList(),
                ClusterMap = Enumerable.Range(0, Length).Select(i => (ushort)i).ToList(),
                Bold = Bold, UseFastTextRender = UseFastTextRender, TypeFace = TypeFace, FontRenderingEmSize = FontRenderingEmSize,
                PixelsPerDip = PixelsPerDip, BidiLevel = BidiLevel, IsSideways = IsSideways, DeviceFontName = DeviceFontName, Language = Language,
            };
        }).ToArray();
    }

    /// <summary>The text in <paramref name="Color"/> with its baseline-left origin <paramref name="Origin"/> (the bottom of the text box).</summary>
    public IGlyphtext BuildGlyphRun(Brush Color, Rect DrawRect, Point Origin) => BuildGlyphRunData(Color, DrawRect, Origin);

    protected IGlyphtext BuildGlyphRunData(Brush Color, Rect DrawRect, Point Origin)
    {
        LastUsed = DateTime.Now;
        if (UseFastTextRender)
            Origin = new Point(Math.Round(Origin.X), Math.Round(Origin.Y));
        // The text box lies Size.Height above the baseline, so origin (10,20) with size 30x12
        // gives a box at x 10, y 8. Missing typeface, no characters or no overlap with DrawRect
        // give a result with no drawing.
        if (TypeFace == null || Characters == null || Characters.Count == 0 || !DrawRect.IntersectsWith(new Rect(Origin.X, Origin.Y - Size.Height, Size.Width, Size.Height)))
            return new GlyphText(null, Color);
        return new GlyphText(new GlyphRun(TypeFace, BidiLevel, IsSideways, FontRenderingEmSize, PixelsPerDip, GlyphIndices, Origin, AdvanceWidths,
            GlyphOffsets, Characters, DeviceFontName, ClusterMap, CaretStops, Language), Color);
    }

    private class GlyphText(GlyphRun? Run, Brush Color) : IGlyphtext
    {
        public IEnumerable<GlyphRunDrawing> getDrawing() => Run == null ? [] : [new GlyphRunDrawing(Color, Run)];
    }
}
