using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.Layout
{
    /// <summary>
    /// Çizgi stili
    /// </summary>
    public enum SeparatorLineStyle
    {
        None,
        Solid,
        Dashed,
        Dotted,
        DashDot,
        Wavy,
        Double,
        ZigZag,
        Dots,
        Squares,
        Diamonds,
        SawTooth,
        CenterFaded
    }

    /// <summary>
    /// Yazının çizginin neresinde duracağı
    /// </summary>
    public enum SeparatorTextPlacement
    {
        None,
        Center,
        Left,
        Right,
        Above,
        Below
    }

    /// <summary>
    /// Yazının görünüm biçimi
    /// </summary>
    public enum SeparatorTextStyle
    {
        Normal,
        Underline,
        Boxed,
        Pill
    }

    /// <summary>
    /// Üzerine yazı yazılabilen, özel biçimli çizgi bileşeni.
    /// </summary>
    public class SeparatorLine : FrameworkElement
    {
        private enum FadeDirection
        {
            Center,
            TowardRight,
            TowardLeft
        }

        private readonly record struct TextRenderInfo(
            FormattedText FormattedText,
            Rect TextRect,
            Rect BoxRect)
        {
            public FormattedText FormattedText { get; init; } = FormattedText;
            public Rect TextRect { get; init; } = TextRect;
            public Rect BoxRect { get; init; } = BoxRect;
        }

        #region Dependency Properties - Line

        /// <summary>
        /// Changing the style also changes the height GetRecommendedHeight asks for, so it affects
        /// measure as well as render.
        /// </summary>
        public static readonly DependencyProperty LineStyleProperty =
            DependencyProperty.Register(nameof(LineStyle), typeof(SeparatorLineStyle), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    SeparatorLineStyle.Solid,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public SeparatorLineStyle LineStyle
        {
            get => (SeparatorLineStyle)GetValue(LineStyleProperty);
            set => SetValue(LineStyleProperty, value);
        }

        public static readonly DependencyProperty TextPlacementProperty =
            DependencyProperty.Register(nameof(TextPlacement), typeof(SeparatorTextPlacement), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    SeparatorTextPlacement.None,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public SeparatorTextPlacement TextPlacement
        {
            get => (SeparatorTextPlacement)GetValue(TextPlacementProperty);
            set => SetValue(TextPlacementProperty, value);
        }

        public static readonly DependencyProperty TextStyleProperty =
            DependencyProperty.Register(nameof(TextStyle), typeof(SeparatorTextStyle), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    SeparatorTextStyle.Normal,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public SeparatorTextStyle TextStyle
        {
            get => (SeparatorTextStyle)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register(nameof(Stroke), typeof(Brush), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    Brushes.Gray,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register(nameof(StrokeThickness), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    1.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        /// <summary>
        /// Dash and gap lengths do not change the height, so they only affect render.
        /// </summary>
        public static readonly DependencyProperty DashLengthProperty =
            DependencyProperty.Register(nameof(DashLength), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    6.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double DashLength
        {
            get => (double)GetValue(DashLengthProperty);
            set => SetValue(DashLengthProperty, value);
        }

        public static readonly DependencyProperty GapLengthProperty =
            DependencyProperty.Register(nameof(GapLength), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    4.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double GapLength
        {
            get => (double)GetValue(GapLengthProperty);
            set => SetValue(GapLengthProperty, value);
        }

        public static readonly DependencyProperty WaveLengthProperty =
            DependencyProperty.Register(nameof(WaveLength), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    12.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double WaveLength
        {
            get => (double)GetValue(WaveLengthProperty);
            set => SetValue(WaveLengthProperty, value);
        }

        public static readonly DependencyProperty WaveHeightProperty =
            DependencyProperty.Register(nameof(WaveHeight), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    5.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double WaveHeight
        {
            get => (double)GetValue(WaveHeightProperty);
            set => SetValue(WaveHeightProperty, value);
        }

        public static readonly DependencyProperty DotSizeProperty =
            DependencyProperty.Register(nameof(DotSize), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    3.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double DotSize
        {
            get => (double)GetValue(DotSizeProperty);
            set => SetValue(DotSizeProperty, value);
        }

        public static readonly DependencyProperty DotSpacingProperty =
            DependencyProperty.Register(nameof(DotSpacing), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    8.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double DotSpacing
        {
            get => (double)GetValue(DotSpacingProperty);
            set => SetValue(DotSpacingProperty, value);
        }

        public static readonly DependencyProperty ShapeSizeProperty =
            DependencyProperty.Register(nameof(ShapeSize), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    5.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double ShapeSize
        {
            get => (double)GetValue(ShapeSizeProperty);
            set => SetValue(ShapeSizeProperty, value);
        }

        public static readonly DependencyProperty ShapeSpacingProperty =
            DependencyProperty.Register(nameof(ShapeSpacing), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    10.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double ShapeSpacing
        {
            get => (double)GetValue(ShapeSpacingProperty);
            set => SetValue(ShapeSpacingProperty, value);
        }

        public static readonly DependencyProperty LineSpacingProperty =
            DependencyProperty.Register(nameof(LineSpacing), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    2.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double LineSpacing
        {
            get => (double)GetValue(LineSpacingProperty);
            set => SetValue(LineSpacingProperty, value);
        }

        public static readonly DependencyProperty HorizontalInsetProperty =
            DependencyProperty.Register(nameof(HorizontalInset), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double HorizontalInset
        {
            get => (double)GetValue(HorizontalInsetProperty);
            set => SetValue(HorizontalInsetProperty, value);
        }

        #endregion

        #region Dependency Properties - Text

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    default(string),
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register(nameof(Foreground), typeof(Brush), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    Brushes.Gray,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush Foreground
        {
            get => (Brush)GetValue(ForegroundProperty);
            set => SetValue(ForegroundProperty, value);
        }

        public static readonly DependencyProperty TextPaddingProperty =
            DependencyProperty.Register(nameof(TextPadding), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    8.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double TextPadding
        {
            get => (double)GetValue(TextPaddingProperty);
            set => SetValue(TextPaddingProperty, value);
        }

        public static readonly DependencyProperty TextHorizontalOffsetProperty =
            DependencyProperty.Register(nameof(TextHorizontalOffset), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    16.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double TextHorizontalOffset
        {
            get => (double)GetValue(TextHorizontalOffsetProperty);
            set => SetValue(TextHorizontalOffsetProperty, value);
        }

        public static readonly DependencyProperty TextVerticalGapProperty =
            DependencyProperty.Register(nameof(TextVerticalGap), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    4.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double TextVerticalGap
        {
            get => (double)GetValue(TextVerticalGapProperty);
            set => SetValue(TextVerticalGapProperty, value);
        }

        public static readonly DependencyProperty TextBackgroundProperty =
            DependencyProperty.Register(nameof(TextBackground), typeof(Brush), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    Brushes.Transparent,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush TextBackground
        {
            get => (Brush)GetValue(TextBackgroundProperty);
            set => SetValue(TextBackgroundProperty, value);
        }

        public static readonly DependencyProperty TextBorderBrushProperty =
            DependencyProperty.Register(nameof(TextBorderBrush), typeof(Brush), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    default(Brush),
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush TextBorderBrush
        {
            get => (Brush)GetValue(TextBorderBrushProperty);
            set => SetValue(TextBorderBrushProperty, value);
        }

        public static readonly DependencyProperty TextBorderThicknessProperty =
            DependencyProperty.Register(nameof(TextBorderThickness), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    1.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double TextBorderThickness
        {
            get => (double)GetValue(TextBorderThicknessProperty);
            set => SetValue(TextBorderThicknessProperty, value);
        }

        public static readonly DependencyProperty TextCornerRadiusProperty =
            DependencyProperty.Register(nameof(TextCornerRadius), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    8.0,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        public double TextCornerRadius
        {
            get => (double)GetValue(TextCornerRadiusProperty);
            set => SetValue(TextCornerRadiusProperty, value);
        }

        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.Register(nameof(FontFamily), typeof(FontFamily), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontFamily,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public FontFamily FontFamily
        {
            get => (FontFamily)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register(nameof(FontSize), typeof(double), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontSize,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public static readonly DependencyProperty FontWeightProperty =
            DependencyProperty.Register(nameof(FontWeight), typeof(FontWeight), typeof(SeparatorLine),
                new FrameworkPropertyMetadata(
                    FontWeights.Normal,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        public FontWeight FontWeight
        {
            get => (FontWeight)GetValue(FontWeightProperty);
            set => SetValue(FontWeightProperty, value);
        }

        #endregion

        /// <summary>
        /// The height comes from the line style and caption. With unlimited width available (for
        /// example in a horizontal StackPanel) the element asks for zero width and takes whatever
        /// width its parent arranges.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = double.IsInfinity(availableSize.Width)
                ? 0
                : availableSize.Width;

            return new Size(width, GetRecommendedHeight());
        }

        /// <summary>
        /// Draws the line, or line and caption, across the width minus HorizontalInset on each
        /// side. Nothing is drawn while either actual size is zero or less.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (ActualWidth <= 0 || ActualHeight <= 0)
                return;

            // A negative inset is clamped to 0, so the line never starts left of the element. endX
            // is never less than startX, and the next check stops rendering when the insets use up
            // the whole width.
            double startX = Math.Max(0, HorizontalInset);
            double endX = Math.Max(startX, ActualWidth - HorizontalInset);

            if (endX <= startX)
                return;

            // The 0.1 floor keeps a zero or negative StrokeThickness from giving a pen that draws
            // nothing or fails.
            double strokeThickness = Math.Max(0.1, StrokeThickness);
            double centerY = SnapY(ActualHeight / 2, strokeThickness);

            // A null result means there is no caption to draw: placement is None, or the text is
            // null, empty or whitespace.
            TextRenderInfo? textInfo = CreateTextRenderInfo();

            if (textInfo is null)
            {
                DrawLineByStyle(drawingContext, startX, endX, centerY);
                return;
            }

            DrawLineWithText(drawingContext, startX, endX, centerY, textInfo.Value);
        }

        /// <summary>
        /// The height the element asks for in MeasureOverride. It is never below 1. With 1px stroke
        /// and the default sizes, Solid gives 1, Wavy gives 5 + 1 = 6, and Double gives 1 * 2 + 2 =
        /// 4.
        /// </summary>
        private double GetRecommendedHeight()
        {
            double strokeThickness = Math.Max(0.1, StrokeThickness);
            double lineHeight = LineStyle switch
            {
                SeparatorLineStyle.Wavy => WaveHeight + strokeThickness,
                SeparatorLineStyle.ZigZag => WaveHeight + strokeThickness,
                SeparatorLineStyle.SawTooth => WaveHeight + strokeThickness,
                SeparatorLineStyle.Double => strokeThickness * 2 + LineSpacing,
                SeparatorLineStyle.Dots => DotSize,
                SeparatorLineStyle.Squares => ShapeSize,
                SeparatorLineStyle.Diamonds => ShapeSize,
                _ => strokeThickness
            };

            // This is the same test CreateTextRenderInfo uses to return null, so the measured
            // height and the drawn caption agree on when a caption exists.
            if (TextPlacement == SeparatorTextPlacement.None || string.IsNullOrWhiteSpace(Text))
                return Math.Max(1, lineHeight);

            // The text is formatted the same way as in CreateTextRenderInfo, so the measured
            // height matches the rendered FormattedText height.
            double textContentHeight = CreateFormattedText().Height;
            // Boxed and Pill add the same vertical padding that CreateTextRenderInfo puts above
            // and below the text. For a 12px text height and TextPadding 8: 12 + 4 * 2 = 20.
            if (TextStyle is SeparatorTextStyle.Boxed or SeparatorTextStyle.Pill)
                textContentHeight += Math.Max(2, TextPadding / 2) * 2;

            // Above and Below stack the caption, the gap and the line. For a 20px box, gap 4 and a
            // 1px solid line: 20 + 4 + 1 = 25.
            if (TextPlacement is SeparatorTextPlacement.Above or SeparatorTextPlacement.Below)
                return Math.Max(1, textContentHeight + TextVerticalGap + lineHeight);

            // An inline underlined caption also needs room for the underline under the text. That
            // underline is always a plain stroke, whatever the line style.
            if (TextStyle == SeparatorTextStyle.Underline)
                return Math.Max(1, textContentHeight + TextVerticalGap + strokeThickness);

            // An inline caption sits on the line, so the taller of the two sets the height.
            return Math.Max(1, Math.Max(lineHeight, textContentHeight));
        }

        /// <summary>
        /// The caption as measured and drawn. The PixelsPerDip of the current monitor makes the
        /// text measure and render sharply at that DPI.
        /// </summary>
        private FormattedText CreateFormattedText() => new FormattedText(
            Text,
            CultureInfo.CurrentUICulture,
            FlowDirection.LeftToRight,
            new Typeface(
                FontFamily,
                FontStyles.Normal,
                FontWeight,
                FontStretches.Normal),
            FontSize,
            Foreground,
            VisualTreeHelper.GetDpi(this).PixelsPerDip);

        /// <summary>
        /// Builds the formatted text and the two rectangles used for drawing. BoxRect is the
        /// caption area including padding. TextRect is the glyph area inside it. Positions are in
        /// element coordinates and use the actual size, so this only makes sense during render.
        /// </summary>
        private TextRenderInfo? CreateTextRenderInfo()
        {
            if (TextPlacement == SeparatorTextPlacement.None)
                return null;

            if (string.IsNullOrWhiteSpace(Text))
                return null;

            var formattedText = CreateFormattedText();

            double textWidth = formattedText.Width;
            double textHeight = formattedText.Height;

            // Horizontal padding is always applied, even for Normal and Underline captions. The
            // gap this leaves between text and line on each side is further widened in
            // DrawLineWithText.
            double padding = Math.Max(0, TextPadding);
            // The vertical padding is half of TextPadding with a minimum of 2, only for Boxed and
            // Pill. TextPadding 8 gives 4 above and below; TextPadding 2 still gives 2.
            double pillExtraHeight = TextStyle is SeparatorTextStyle.Boxed or SeparatorTextStyle.Pill
                ? Math.Max(2, TextPadding / 2)
                : 0;

            double allWidth = textWidth + padding * 2;
            double allHeight = textHeight + pillExtraHeight * 2;

            double horizontalOffset = Math.Max(0, TextHorizontalOffset);

            double left;
            double top;

            switch (TextPlacement)
            {
                // Left, Above and Below share the same left edge: the inset plus
                // TextHorizontalOffset from the left side.
                case SeparatorTextPlacement.Left:
                    left = Math.Max(0, HorizontalInset) + horizontalOffset;
                    top = (ActualHeight - allHeight) / 2;
                    break;

                // The box is placed so its right edge sits the inset plus the offset away from the
                // right side. With width 300, inset 0, offset 16 and box width 60, left = 224.
                case SeparatorTextPlacement.Right:
                    left = ActualWidth - Math.Max(0, HorizontalInset) - horizontalOffset - allWidth;
                    top = (ActualHeight - allHeight) / 2;
                    break;

                case SeparatorTextPlacement.Above:
                    left = Math.Max(0, HorizontalInset) + horizontalOffset;
                    // The caption sits at the top, and DrawLineWithText draws the line under it.
                    top = 0;
                    break;

                case SeparatorTextPlacement.Below:
                    left = Math.Max(0, HorizontalInset) + horizontalOffset;
                    // The box bottom sits on the element's bottom edge, and the line is drawn
                    // above it.
                    top = ActualHeight - allHeight;
                    break;

                // Center, and any unlisted value. The box is centred both ways, so it overlaps the
                // line's middle.
                default:
                    left = (ActualWidth - allWidth) / 2;
                    top = (ActualHeight - allHeight) / 2;
                    break;
            }

            var boxRect = new Rect(left, top, allWidth, allHeight);
            var textRect = new Rect(
                left + padding,
                top + pillExtraHeight,
                textWidth,
                textHeight);

            return new TextRenderInfo(
                FormattedText: formattedText,
                TextRect: textRect,
                BoxRect: boxRect);
        }

        /// <summary>
        /// Draws the line around the caption, then the caption. The caption is drawn last so a box
        /// background paints over any line underneath.
        /// </summary>
        private void DrawLineWithText(
            DrawingContext drawingContext,
            double left,
            double right,
            double centerY,
            TextRenderInfo textInfo)
        {
            double padding = Math.Max(0, TextPadding);

            switch (TextPlacement)
            {
                // The line sits TextVerticalGap below the box, not at centerY, so for Above and
                // Below the measured height keeps both inside the element.
                case SeparatorTextPlacement.Above:
                    DrawLineByStyle(
                        drawingContext,
                        left,
                        right,
                        textInfo.BoxRect.Bottom + Math.Max(0, TextVerticalGap),
                        FadeDirection.Center);
                    break;

                case SeparatorTextPlacement.Below:
                    DrawLineByStyle(
                        drawingContext,
                        left,
                        right,
                        textInfo.BoxRect.Top - Math.Max(0, TextVerticalGap),
                        FadeDirection.Center);
                    break;

                // Left, Right and Center all break the line into two pieces on either side of the
                // box. Each piece stops TextPadding short of the box. With the box at 100..160 and
                // padding 8, the pieces end at 92 and begin at 168.
                case SeparatorTextPlacement.Left:
                default:
                    {
                        double leftEnd = textInfo.BoxRect.Left - padding;
                        double rightStart = textInfo.BoxRect.Right + padding;

                        // A piece is skipped when the box leaves no room on that side, such as
                        // Left with no offset.
                        if (leftEnd > left)
                        {
                            DrawLineByStyle(
                                drawingContext,
                                left,
                                leftEnd,
                                centerY,
                                FadeDirection.TowardRight);
                        }

                        if (rightStart < right)
                        {
                            DrawLineByStyle(
                                drawingContext,
                                rightStart,
                                right,
                                centerY,
                                FadeDirection.TowardLeft);
                        }

                        break;
                    }
            }

            DrawTextByStyle(drawingContext, textInfo);
        }

        private void DrawTextByStyle(
            DrawingContext drawingContext,
            TextRenderInfo textInfo)
        {
            switch (TextStyle)
            {
                // A corner radius of 0 makes this a plain rectangle.
                case SeparatorTextStyle.Boxed:
                    DrawTextBox(drawingContext, textInfo, cornerRadius: 0);
                    break;

                // A radius of at least half the box height makes the ends fully round. For a 20px
                // tall box the radius is at least 10, even if TextCornerRadius is smaller.
                case SeparatorTextStyle.Pill:
                    DrawTextBox(
                        drawingContext,
                        textInfo,
                        cornerRadius: Math.Max(TextCornerRadius, textInfo.BoxRect.Height / 2));
                    break;

                case SeparatorTextStyle.Underline:
                    drawingContext.DrawText(
                        textInfo.FormattedText,
                        textInfo.TextRect.TopLeft);

                    // The underline is drawn TextVerticalGap below the glyph box and spans only
                    // the text width, not its padding.
                    double underlineY = textInfo.TextRect.Bottom + Math.Max(0, TextVerticalGap);
                    var pen = CreatePen(Stroke, Math.Max(0.1, StrokeThickness));

                    DrawStraightLine(
                        drawingContext,
                        pen,
                        textInfo.TextRect.Left,
                        textInfo.TextRect.Right,
                        underlineY);
                    break;

                case SeparatorTextStyle.Normal:
                default:
                    drawingContext.DrawText(
                        textInfo.FormattedText,
                        textInfo.TextRect.TopLeft);
                    break;
            }
        }

        private void DrawTextBox(
            DrawingContext drawingContext,
            TextRenderInfo textInfo,
            double cornerRadius)
        {
            Pen? borderPen = null;

            // No border is drawn without a border brush or with a zero or negative thickness. The
            // background is still filled; by default it is Transparent.
            if (TextBorderBrush is not null && TextBorderThickness > 0)
            {
                borderPen = new Pen(
                    TextBorderBrush,
                    Math.Max(0.1, TextBorderThickness));
            }

            drawingContext.DrawRoundedRectangle(
                TextBackground,
                borderPen,
                textInfo.BoxRect,
                cornerRadius,
                cornerRadius);

            drawingContext.DrawText(
                textInfo.FormattedText,
                textInfo.TextRect.TopLeft);
        }

        /// <summary>
        /// Draws one line piece in the current LineStyle between left and right at centerY.
        /// fadeDirection only matters for CenterFaded. An empty or reversed span draws nothing.
        /// </summary>
        private void DrawLineByStyle(
            DrawingContext drawingContext,
            double left,
            double right,
            double centerY,
            FadeDirection fadeDirection = FadeDirection.Center)
        {
            if (LineStyle == SeparatorLineStyle.None)
                return;

            if (right <= left)
                return;

            double strokeThickness = Math.Max(0.1, StrokeThickness);
            // A new pen is made for each call. The dash helpers change its caps and DashStyle, and
            // those changes must not carry over to other pieces.
            var pen = CreatePen(Stroke, strokeThickness);

            switch (LineStyle)
            {
                case SeparatorLineStyle.Solid:
                    DrawStraightLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.Dashed:
                    DrawDashedLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.Dotted:
                    DrawDottedLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.DashDot:
                    DrawDashDotLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.Wavy:
                    DrawWavyLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.Double:
                    DrawDoubleLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.ZigZag:
                    DrawZigZagLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.Dots:
                    DrawDots(drawingContext, left, right, centerY);
                    break;

                case SeparatorLineStyle.Squares:
                    DrawSquares(drawingContext, left, right, centerY);
                    break;

                case SeparatorLineStyle.Diamonds:
                    DrawDiamonds(drawingContext, left, right, centerY);
                    break;

                case SeparatorLineStyle.SawTooth:
                    DrawSawToothLine(drawingContext, pen, left, right, centerY);
                    break;

                case SeparatorLineStyle.CenterFaded:
                    DrawCenterFadedLine(
                        drawingContext,
                        strokeThickness,
                        left,
                        right,
                        centerY,
                        fadeDirection);
                    break;
            }
        }

        /// <summary>
        /// Flat caps keep the stroke ending exactly at the given x values, so pieces stop exactly
        /// at the padding gap around the caption.
        /// </summary>
        private static Pen CreatePen(Brush brush, double thickness)
        {
            var pen = new Pen(brush, thickness)
            {
                StartLineCap = PenLineCap.Flat,
                EndLineCap = PenLineCap.Flat,
                DashCap = PenLineCap.Flat
            };

            return pen;
        }

        /// <summary>
        /// A 1px stroke centred on a whole-number y would straddle two device pixel rows and look
        /// blurred. Moving it to the half pixel fills one row: y 10 becomes 10.5, and 10.7 also
        /// becomes 10.5. Other thicknesses are left unchanged.
        /// </summary>
        private static double SnapY(double y, double thickness)
        {
            if (Math.Abs(thickness - 1.0) < 0.001)
            {
                return Math.Floor(y) + 0.5;
            }

            return y;
        }

        private static void DrawStraightLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double y)
        {
            drawingContext.DrawLine(
                pen,
                new Point(left, y),
                new Point(right, y));
        }

        private void DrawDashedLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double y)
        {
            // WPF DashStyle lengths are multiples of the pen thickness, so pixel lengths are
            // divided by it. DashLength 6 at thickness 2 gives 3, which is still drawn 6px long.
            double thickness = Math.Max(0.1, StrokeThickness);

            pen.DashStyle = new DashStyle(
                new[]
                {
                    Math.Max(0.1, DashLength / thickness),
                    Math.Max(0.1, GapLength / thickness)
                },
                0);

            DrawStraightLine(drawingContext, pen, left, right, y);
        }

        private void DrawDottedLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double y)
        {
            double thickness = Math.Max(0.1, StrokeThickness);

            // A zero-length dash with round caps draws as a round dot whose diameter is the stroke
            // thickness. Dots are then placed one gap apart.
            pen.StartLineCap = PenLineCap.Round;
            pen.EndLineCap = PenLineCap.Round;
            pen.DashCap = PenLineCap.Round;

            pen.DashStyle = new DashStyle(
                new[]
                {
                    0,
                    Math.Max(0.1, GapLength / thickness)
                },
                0);

            DrawStraightLine(drawingContext, pen, left, right, y);
        }

        private void DrawDashDotLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double y)
        {
            double thickness = Math.Max(0.1, StrokeThickness);

            // This repeats dash, gap, dot and gap. The zero-length entry becomes the round dot,
            // but the dash ends are also rounded.
            pen.StartLineCap = PenLineCap.Round;
            pen.EndLineCap = PenLineCap.Round;
            pen.DashCap = PenLineCap.Round;

            pen.DashStyle = new DashStyle(
                new[]
                {
                    Math.Max(0.1, DashLength / thickness),
                    Math.Max(0.1, GapLength / thickness),
                    0,
                    Math.Max(0.1, GapLength / thickness)
                },
                0);

            DrawStraightLine(drawingContext, pen, left, right, y);
        }

        private void DrawDoubleLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double centerY)
        {
            // Each line's centre is pushed out by half the spacing plus half the stroke, so
            // LineSpacing is the clear space between the two strokes. Spacing 2 with stroke 1 puts
            // the centres at ±1.5, leaving inner edges at ±1.
            double spacing = Math.Max(0, LineSpacing) / 2 + StrokeThickness / 2;

            DrawStraightLine(
                drawingContext,
                pen,
                left,
                right,
                centerY - spacing);

            DrawStraightLine(
                drawingContext,
                pen,
                left,
                right,
                centerY + spacing);
        }

        /// <summary>
        /// Each WaveLength period is two quadratic curves: one bowing up to the quarter point and
        /// one bowing down to the three-quarter point. Points are clamped at right, so the last
        /// period may be cut short.
        /// </summary>
        private void DrawWavyLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double centerY)
        {
            // The 2px minimum on the length keeps a zero or negative value from looping forever.
            double waveLength = Math.Max(2, WaveLength);
            double halfHeight = Math.Max(0.1, WaveHeight / 2);

            var geometry = new StreamGeometry();

            using (var context = geometry.Open())
            {
                // The figure is open and unfilled, so only the stroke is drawn.
                context.BeginFigure(new Point(left, centerY), false, false);

                double x = left;

                while (x < right)
                {
                    double q1 = x + waveLength / 4;
                    double midX = x + waveLength / 2;
                    double q3 = x + waveLength * 3 / 4;
                    double endX = x + waveLength;

                    context.QuadraticBezierTo(
                        new Point(Math.Min(q1, right), centerY - halfHeight),
                        new Point(Math.Min(midX, right), centerY),
                        isStroked: true,
                        isSmoothJoin: false);

                    // The first half-wave reached the right end, so adding the second half would
                    // only pile points up at right.
                    if (midX >= right)
                        break;

                    context.QuadraticBezierTo(
                        new Point(Math.Min(q3, right), centerY + halfHeight),
                        new Point(Math.Min(endX, right), centerY),
                        isStroked: true,
                        isSmoothJoin: false);

                    x += waveLength;
                }
            }

            // Frozen geometry cannot change, so WPF can skip change tracking when it renders it.
            geometry.Freeze();

            drawingContext.DrawGeometry(null, pen, geometry);
        }

        private void DrawZigZagLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double centerY)
        {
            // Each straight piece covers half a WaveLength, so one up and one down piece make a
            // full period. The default 12 gives 6px pieces. The minimum of 2 ensures the loop
            // always moves forward.
            double segment = Math.Max(2, WaveLength / 2);
            double halfHeight = Math.Max(0.1, WaveHeight / 2);

            var geometry = new StreamGeometry();

            using (var context = geometry.Open())
            {
                context.BeginFigure(new Point(left, centerY), false, false);

                double x = left;
                bool upper = true;

                while (x < right)
                {
                    // The last x is clamped to right, so the final piece may be shorter and end at
                    // either peak height.
                    x = Math.Min(x + segment, right);
                    double y = centerY + (upper ? -halfHeight : halfHeight);

                    context.LineTo(new Point(x, y), isStroked: true, isSmoothJoin: false);
                    upper = !upper;
                }
            }

            geometry.Freeze();

            drawingContext.DrawGeometry(null, pen, geometry);
        }

        /// <summary>
        /// Each tooth rises to a peak at its middle and returns to centerY at its end. The line
        /// never dips below centre, unlike ZigZag.
        /// </summary>
        private void DrawSawToothLine(
            DrawingContext drawingContext,
            Pen pen,
            double left,
            double right,
            double centerY)
        {
            double toothLength = Math.Max(2, WaveLength);
            double halfHeight = Math.Max(0.1, WaveHeight / 2);

            var geometry = new StreamGeometry();

            using (var context = geometry.Open())
            {
                context.BeginFigure(new Point(left, centerY), false, false);

                double x = left;

                while (x < right)
                {
                    double peakX = Math.Min(x + toothLength / 2, right);
                    double endX = Math.Min(x + toothLength, right);

                    context.LineTo(
                        new Point(peakX, centerY - halfHeight),
                        isStroked: true,
                        isSmoothJoin: false);

                    context.LineTo(
                        new Point(endX, centerY),
                        isStroked: true,
                        isSmoothJoin: false);

                    x += toothLength;
                }
            }

            geometry.Freeze();

            drawingContext.DrawGeometry(null, pen, geometry);
        }

        /// <summary>
        /// Dots are filled with Stroke and have no outline, so StrokeThickness does not affect
        /// them.
        /// </summary>
        private void DrawDots(
            DrawingContext drawingContext,
            double left,
            double right,
            double centerY)
        {
            double size = Math.Max(0.5, DotSize);
            double radius = size / 2;
            // The step is at least the dot size, so dots never overlap. Size 3 with spacing 8 puts
            // centres 8 apart, with a 5px space between dots.
            double step = Math.Max(size, DotSpacing);

            // The first centre is one radius in, so the first dot starts at left, and the loop
            // condition keeps the last dot inside right. The run is left-aligned, so any leftover
            // space ends up on the right.
            double x = left + radius;

            while (x <= right - radius)
            {
                drawingContext.DrawEllipse(
                    Stroke,
                    null,
                    new Point(x, centerY),
                    radius,
                    radius);

                x += step;
            }
        }

        private void DrawSquares(
            DrawingContext drawingContext,
            double left,
            double right,
            double centerY)
        {
            double size = Math.Max(0.5, ShapeSize);
            // As with dots, the step is at least the size so squares never touch or overlap.
            double step = Math.Max(size, ShapeSpacing);

            double x = left;

            // x is the square's left edge, so the test keeps its right edge at or inside right.
            while (x <= right - size)
            {
                var rect = new Rect(
                    x,
                    centerY - size / 2,
                    size,
                    size);

                drawingContext.DrawRectangle(Stroke, null, rect);
                x += step;
            }
        }

        private void DrawDiamonds(
            DrawingContext drawingContext,
            double left,
            double right,
            double centerY)
        {
            double size = Math.Max(0.5, ShapeSize);
            double half = size / 2;
            double step = Math.Max(size, ShapeSpacing);

            // x is the diamond's centre. Its points lie half a size left, right, above and below.
            double x = left + half;

            while (x <= right - half)
            {
                var geometry = new StreamGeometry();

                using (var context = geometry.Open())
                {
                    // The figure is closed and filled so the four points become a solid diamond.
                    // It is filled with Stroke and has no outline.
                    context.BeginFigure(new Point(x, centerY - half), isFilled: true, isClosed: true);
                    context.LineTo(new Point(x + half, centerY), isStroked: true, isSmoothJoin: false);
                    context.LineTo(new Point(x, centerY + half), isStroked: true, isSmoothJoin: false);
                    context.LineTo(new Point(x - half, centerY), isStroked: true, isSmoothJoin: false);
                }

                geometry.Freeze();

                drawingContext.DrawGeometry(Stroke, null, geometry);

                x += step;
            }
        }

        /// <summary>
        /// Draws a straight line whose brush fades to transparent. Each piece gets its own
        /// gradient, so with a caption each side fades on its own.
        /// </summary>
        private void DrawCenterFadedLine(
            DrawingContext drawingContext,
            double strokeThickness,
            double left,
            double right,
            double y,
            FadeDirection fadeDirection = FadeDirection.Center)
        {
            if (right <= left)
                return;

            Brush gradientBrush = CreateFadedBrush(left, right, fadeDirection);
            Pen pen = CreatePen(gradientBrush, strokeThickness);

            DrawStraightLine(drawingContext, pen, left, right, y);
        }

        private Brush CreateFadedBrush(
            double left,
            double right,
            FadeDirection fadeDirection)
        {
            // Only a SolidColorBrush gives a colour to fade. Any other Stroke brush fades from
            // gray instead.
            Color baseColor = GetColorFromBrush(Stroke, Colors.Gray);
            // The colour stays the same and only alpha drops to 0. The fade therefore does not
            // pass through a different colour, as it would when blending toward a named
            // transparent colour.
            Color transparentColor = Color.FromArgb(0, baseColor.R, baseColor.G, baseColor.B);

            var brush = new LinearGradientBrush
            {
                StartPoint = new Point(left, 0),
                EndPoint = new Point(right, 0),
                MappingMode = BrushMappingMode.Absolute
            };

            switch (fadeDirection)
            {
                // Used for the piece left of a caption: transparent at the outer left and full
                // colour next to the caption.
                case FadeDirection.TowardRight:
                    brush.GradientStops.Add(
                        new GradientStop(
                            color: transparentColor,
                            offset: 0));

                    brush.GradientStops.Add(
                        new GradientStop(
                            color: baseColor,
                            offset: 1));
                    break;

                // Used for the piece right of a caption: full colour next to the caption and
                // transparent at the outer right.
                case FadeDirection.TowardLeft:
                    brush.GradientStops.Add(
                        new GradientStop(
                            color: baseColor,
                            offset: 0));

                    brush.GradientStops.Add(
                        new GradientStop(
                            color: transparentColor,
                            offset: 1));
                    break;

                // Full colour in the middle of the span, fading to both ends. This is used when
                // there is no caption, and for Above and Below.
                case FadeDirection.Center:
                default:
                    brush.GradientStops.Add(
                        new GradientStop(
                            color: transparentColor,
                            offset: 0));

                    brush.GradientStops.Add(
                        new GradientStop(
                            color: baseColor,
                            offset: 0.5));

                    brush.GradientStops.Add(
                        new GradientStop(
                            color: transparentColor,
                            offset: 1));
                    break;
            }

            // The brush is frozen because it is built fresh for each piece and never changed
            // afterwards.
            brush.Freeze();

            return brush;
        }

        private static Color GetColorFromBrush(Brush brush, Color fallback)
        {
            if (brush is SolidColorBrush solidColorBrush)
                return solidColorBrush.Color;

            return fallback;
        }
    }
}
