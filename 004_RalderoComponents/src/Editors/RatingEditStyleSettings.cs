/*
 * Style settings for the rating editor that hold per-item size, margin, glyph and brush values,
 * and that set the editor's Height and MinWidth from the chosen ItemSize. ApplyToEdit stores the
 * editor, binds this object's DataContext to the editor's DataContext on first use, and replays
 * the ItemSize handler so sizes are recomputed. RatingEdit calls ApplyToEdit on Loaded and on
 * every ItemsCount change, which keeps MinWidth proportional to the item count. Changing ItemSize
 * later runs the same handler against the stored editor.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using Raldero.Components.Editors.Rating;

namespace Raldero.Components.Editors;

public class RatingEditStyleSettings : EditStyleSettings
{
    /// <summary>
    /// Guards the one-time DataContext binding in ApplyToEdit and is set only after the first call
    /// finishes.
    /// </summary>
    private bool isInitialized;
    /// <summary>
    /// The last editor passed to ApplyToEdit; while it is still null, OnItemSizeChanged does
    /// nothing.
    /// </summary>
    private BaseEdit Editor;

    /// <summary>
    /// The default value Small does not fire the change callback on its own; sizes are first
    /// applied when ApplyToEdit replays the callback.
    /// </summary>
    public static readonly DependencyProperty ItemSizeProperty =
        DependencyProperty.Register("ItemSize", typeof(ItemSize), typeof(RatingEditStyleSettings),
            new FrameworkPropertyMetadata(ItemSize.Small, OnItemSizeChanged));

    /// <summary>
    /// These 16 px defaults only last until OnItemSizeChanged runs. That handler overwrites
    /// ItemWidth, ItemHeight and ItemMargin with local values, so values set directly on those
    /// three are replaced each time sizing is applied.
    /// </summary>
    public static readonly DependencyProperty ItemHeightProperty =
        DependencyProperty.Register(nameof(ItemHeight), typeof(double), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(16.0));

    public static readonly DependencyProperty ItemWidthProperty =
        DependencyProperty.Register(nameof(ItemWidth), typeof(double), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(16.0));

    public static readonly DependencyProperty ItemMarginProperty =
        DependencyProperty.Register(nameof(ItemMargin), typeof(Thickness), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(new Thickness(2)));

    public static readonly DependencyProperty ItemBorderThicknessProperty =
        DependencyProperty.Register(nameof(ItemBorderThickness), typeof(Thickness), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(new Thickness(1)));

    public static readonly DependencyProperty ItemStrokeThicknessProperty =
        DependencyProperty.Register(nameof(ItemStrokeThickness), typeof(double), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(1.0, OnItemStrokeThicknessChanged));

    public static readonly DependencyProperty ItemGlyphGeometryProperty =
        DependencyProperty.Register(nameof(ItemGlyphGeometry), typeof(Geometry), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty ItemGlyphProperty =
        DependencyProperty.Register(nameof(ItemGlyph), typeof(ItemGlyphType), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata(ItemGlyphType.Star));

    /// <summary>
    /// Brush defaults are parsed from color strings once, when the type initializes, and all
    /// instances share them. Border, hover and selected use the same string but get separate brush
    /// objects.
    /// </summary>
    public static readonly DependencyProperty ItemBackgroundProperty =
        DependencyProperty.Register(nameof(ItemBackground), typeof(SolidColorBrush), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFrom("#FFFDFDFD")));

    public static readonly DependencyProperty ItemBorderBrushProperty =
        DependencyProperty.Register(nameof(ItemBorderBrush), typeof(SolidColorBrush), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFrom("#FF0173C7")));

    public static readonly DependencyProperty ItemHoverBackgroundProperty =
        DependencyProperty.Register(nameof(ItemHoverBackground), typeof(SolidColorBrush), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFrom("#FF0173C7")));

    public static readonly DependencyProperty ItemSelectedBackgroundProperty =
        DependencyProperty.Register(nameof(ItemSelectedBackground), typeof(SolidColorBrush), typeof(RatingEditStyleSettings), new FrameworkPropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFrom("#FF0173C7")));

    /// <summary>
    /// The base class applies its settings first, and only then are editors that are not a
    /// DevExpress RatingEdit rejected with a plain Exception.
    /// </summary>
    public override void ApplyToEdit(BaseEdit editor)
    {
        base.ApplyToEdit(editor);
        var ratingEdit = editor as DevExpress.Xpf.Editors.RatingEdit;
        if (ratingEdit == null)
            throw new Exception($"{nameof(RatingEditStyleSettings)} is only for RatingEdit control.");
        this.Editor = editor;
        // Later calls keep the first binding, whose source stays the first editor even when a
        // different editor is passed.
        if (!isInitialized)
        {
            this.SetBinding(FrameworkElement.DataContextProperty, new System.Windows.Data.Binding 
            { 
                Source = ratingEdit,
                Mode = System.Windows.Data.BindingMode.OneWay,
                Path = new PropertyPath(nameof(FrameworkElement.DataContext))
            });
        }

        // Passing null as the old value and the current ItemSize as the new value recomputes sizes
        // for the current editor and item count, even when ItemSize never changed.
        OnItemSizeChanged(this, new System.Windows.DependencyPropertyChangedEventArgs(ItemSizeProperty, null, ItemSize));
        isInitialized = true;
    }

    public ItemSize ItemSize
    { get => (ItemSize)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }

    private static void OnItemSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Editor is cast to the RatingEdit of this namespace, so a plain DevExpress RatingEdit, or
        // no editor yet, leaves everything unchanged. An ItemSize outside the four cases also
        // changes nothing.
        var ratingEdit = ((RatingEditStyleSettings)d).Editor as RatingEdit;
        if (ratingEdit == null)
            return;
        switch ((ItemSize?)e.NewValue)
        {
            case ItemSize.Small:
                // Standalone Small uses 24 x 20 items with a 2 px right margin and adds 26 of
                // MinWidth per item, so 5 items give 130. In any other EditMode, items are 16 x 16
                // with no margin, and 5 items give a MinWidth of 80. A Height of NaN lets the
                // editor size itself.
                if (ratingEdit.EditMode == EditMode.Standalone)
                {
                    d.SetValue(RatingEditStyleSettings.ItemWidthProperty, 24.0);
                    d.SetValue(RatingEditStyleSettings.ItemHeightProperty, 20.0);
                    d.SetValue(RatingEditStyleSettings.ItemMarginProperty, new Thickness(0, 0, 2, 0));
                    ratingEdit.Height = double.NaN;
                    ratingEdit.MinWidth = ratingEdit.ItemsCount * 26.0;
                }
                else
                {
                    d.SetValue(RatingEditStyleSettings.ItemWidthProperty, 16.0);
                    d.SetValue(RatingEditStyleSettings.ItemHeightProperty, 16.0);
                    d.SetValue(RatingEditStyleSettings.ItemMarginProperty, new Thickness(0, 0, 0, 0));
                    ratingEdit.Height = double.NaN;
                    ratingEdit.MinWidth = ratingEdit.ItemsCount * 16;
                }
                break;
            // The larger sizes fix Height and use a per-item MinWidth factor. With 5 items, Medium
            // gives Height 30 and MinWidth 140, Large gives 38 and 180, and VeryLarge gives 54 and
            // 260. All three keep the 2 px right margin whatever the EditMode.
            case ItemSize.Medium:
                d.SetValue(RatingEditStyleSettings.ItemWidthProperty, 30.0);
                d.SetValue(RatingEditStyleSettings.ItemHeightProperty, 26.0);
                d.SetValue(RatingEditStyleSettings.ItemMarginProperty, new Thickness(0, 0, 2, 0));
                ratingEdit.Height = 30;
                ratingEdit.MinWidth = ratingEdit.ItemsCount * 28;
                break;
            case ItemSize.Large:
                d.SetValue(RatingEditStyleSettings.ItemWidthProperty, 38.0);
                d.SetValue(RatingEditStyleSettings.ItemHeightProperty, 32.0);
                d.SetValue(RatingEditStyleSettings.ItemMarginProperty, new Thickness(0, 0, 2, 0));
                ratingEdit.Height = 38;
                ratingEdit.MinWidth = ratingEdit.ItemsCount * 36;
                break;
            case ItemSize.VeryLarge:
                d.SetValue(RatingEditStyleSettings.ItemWidthProperty, 56.0);
                d.SetValue(RatingEditStyleSettings.ItemHeightProperty, 48.0);
                d.SetValue(RatingEditStyleSettings.ItemMarginProperty, new Thickness(0, 0, 2, 0));
                ratingEdit.Height = 54;
                ratingEdit.MinWidth = ratingEdit.ItemsCount * 52;
                break;
        }
    }


    public double ItemHeight
    { get => (double)GetValue(ItemHeightProperty); set => SetValue(ItemHeightProperty, value); }
    public double ItemWidth
    { get => (double)GetValue(ItemWidthProperty); set => SetValue(ItemWidthProperty, value); }
    public Thickness ItemMargin
    { get => (Thickness)GetValue(ItemMarginProperty); set => SetValue(ItemMarginProperty, value); }
    public Thickness ItemBorderThickness
    { get => (Thickness)GetValue(ItemBorderThicknessProperty); set => SetValue(ItemBorderThicknessProperty, value); }
    private static void OnItemStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }
    public double ItemStrokeThickness
    { get => (double)GetValue(ItemStrokeThicknessProperty); set => SetValue(ItemStrokeThicknessProperty, value); }
    public Geometry ItemGlyphGeometry
    { get => (Geometry)GetValue(ItemGlyphGeometryProperty); set => SetValue(ItemGlyphGeometryProperty, value); }
    public ItemGlyphType ItemGlyph
    { get => (ItemGlyphType)GetValue(ItemGlyphProperty); set => SetValue(ItemGlyphProperty, value); }
    public SolidColorBrush ItemBackground
    { get => (SolidColorBrush)GetValue(ItemBackgroundProperty); set => SetValue(ItemBackgroundProperty, value); }
    public SolidColorBrush ItemBorderBrush
    { get => (SolidColorBrush)GetValue(ItemBorderBrushProperty); set => SetValue(ItemBorderBrushProperty, value); }
    public SolidColorBrush ItemHoverBackground
    { get => (SolidColorBrush)GetValue(ItemHoverBackgroundProperty); set => SetValue(ItemHoverBackgroundProperty, value); }
    public SolidColorBrush ItemSelectedBackground
    { get => (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); set => SetValue(ItemSelectedBackgroundProperty, value); }
}
