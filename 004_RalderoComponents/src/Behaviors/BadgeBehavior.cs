/*
 * Lets XAML describe a DevExpress Badge for any FrameworkElement through a behavior. The behavior
 * exposes badge settings as its own dependency properties. When it is attached, it copies their
 * current values into a newly built Badge and sets that Badge on the associated element with
 * Badge.SetBadge. The static constructor registers every property with its default, the CLR
 * wrappers read and write them, and OnAttached joins the two through ConfigureNewBadge. Values are
 * read only once, at attach time; no change callbacks are registered, so nothing in this class
 * carries later property changes over to the Badge already set.
 */
namespace Raldero.Components.Behaviors {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Xpf.Core;
    using DevExpress.Mvvm.UI.Native;

    public class BadgeBehavior : Behavior<FrameworkElement> {
        /// <summary>
        /// None of these fields has an initializer because the static constructor assigns each one
        /// through an out parameter of the registrator; that constructor runs before any instance
        /// exists, so every field is set before the wrappers below use it.
        /// </summary>
        public static readonly DependencyProperty HorizontalAlignmentProperty;
        public static readonly DependencyProperty VerticalAlignmentProperty;
        public static readonly DependencyProperty VisibilityProperty;
        public static readonly DependencyProperty OpacityProperty;
        public static readonly DependencyProperty BackgroundProperty;
        public static readonly DependencyProperty BorderBrushProperty;
        public static readonly DependencyProperty BorderThicknessProperty;
        public static readonly DependencyProperty BadgeShapeProperty;
        public static readonly DependencyProperty BadgeKindProperty;
        public static readonly DependencyProperty HorizontalAnchorProperty;
        public static readonly DependencyProperty VerticalAnchorProperty;
        public static readonly DependencyProperty ContentProperty;
        public static readonly DependencyProperty ContentTemplateProperty;
        public static readonly DependencyProperty ContentTemplateSelectorProperty;
        public static readonly DependencyProperty TemplateProperty;
        public static readonly DependencyProperty PaddingProperty;
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty FontSizeProperty;
        public static readonly DependencyProperty FontFamilyProperty;
        public static readonly DependencyProperty FontWeightProperty;
        public static readonly DependencyProperty FontStyleProperty;
        public static readonly DependencyProperty FontStretchProperty;
        public static readonly DependencyProperty ForegroundProperty;
        public static readonly DependencyProperty HorizontalContentAlignmentProperty;
        public static readonly DependencyProperty VerticalContentAlignmentProperty;
        public static readonly DependencyProperty AnimationDurationProperty;
        public static readonly DependencyProperty MarginProperty;
        public static readonly DependencyProperty WidthProperty;
        public static readonly DependencyProperty HeightProperty;
        public static readonly DependencyProperty MinWidthProperty;
        public static readonly DependencyProperty MinHeightProperty;
        public static readonly DependencyProperty MaxWidthProperty;
        public static readonly DependencyProperty MaxHeightProperty;
        /// <summary>
        /// Holds the Badge built by the latest ConfigureNewBadge call; each attach replaces it with
        /// a new instance rather than reusing the previous one.
        /// </summary>
        Badge ConfiguredNewBadge;

        /// <summary>
        /// Builds the badge first and only then hands it to the element, so Badge.SetBadge always
        /// receives a fully configured object; when AssociatedObject is null, nothing is built or
        /// set.
        /// </summary>
        protected override void OnAttached() {
            if (AssociatedObject != null)
            {
                ConfigureNewBadge();
                // The badge is stored on the element through the Badge attached property, while
                // the behavior also keeps its own reference in ConfiguredNewBadge.
                Badge.SetBadge(AssociatedObject,ConfiguredNewBadge);
            }
            
        }

        

        protected override void OnDetaching() {
            
        }
        /// <summary>
        /// Copies the behavior's properties onto a new Badge with an object initializer, so the
        /// result is a snapshot: if Content is "3" at attach time and later becomes "4" on the
        /// behavior, the Badge's Content stays "3", because each copy is a plain assignment and not
        /// a binding.
        /// </summary>
        private void ConfigureNewBadge()
        {
            // Each property registered in the static constructor appears here exactly once; a
            // property added there must also be added here, or its value never reaches the badge.
            ConfiguredNewBadge = new Badge()
            {
                HorizontalAlignment = this.HorizontalAlignment,
                VerticalAlignment = this.VerticalAlignment,
                Visibility = this.Visibility,
                Opacity = this.Opacity,
                Background = this.Background,
                BorderBrush = this.BorderBrush,
                BorderThickness = this.BorderThickness,
                BadgeShape = this.BadgeShape,
                BadgeKind = this.BadgeKind,
                HorizontalAnchor = this.HorizontalAnchor,
                VerticalAnchor = this.VerticalAnchor,
                Content = this.Content,
                ContentTemplate = this.ContentTemplate,
                ContentTemplateSelector = this.ContentTemplateSelector,
                Template = this.Template,
                Padding = this.Padding,
                CornerRadius = this.CornerRadius,
                FontSize = this.FontSize,
                FontFamily = this.FontFamily,
                FontWeight = this.FontWeight,
                FontStyle = this.FontStyle,
                FontStretch = this.FontStretch,
                Foreground = this.Foreground,
                HorizontalContentAlignment = this.HorizontalContentAlignment,
                VerticalContentAlignment = this.VerticalContentAlignment,
                AnimationDuration = this.AnimationDuration,
                Margin = this.Margin,
                Width = this.Width,
                Height = this.Height,
                MinWidth = this.MinWidth,
                MinHeight = this.MinHeight,
                MaxWidth = this.MaxWidth,
                MaxHeight = this.MaxHeight,
                
            };
            
        }

        /// <summary>
        /// Runs once per AppDomain, before the first instance or static member access. The defaults
        /// chosen here are what ConfigureNewBadge copies when XAML leaves a property unset; for
        /// example, an unset HorizontalAlignment and VerticalAlignment give the badge Right and
        /// Top.
        /// </summary>
        static BadgeBehavior() {
            // The registrator identifies each property from its lambda, stores the new
            // DependencyProperty in the out field and uses the third argument as the default. The
            // literals match the property types (1.0 and 0.0 for doubles, 100 for the int
            // AnimationDuration, typed casts on null) because WPF rejects a default value of
            // another type. FontSize alone gets a coercion callback that clamps values into
            // [0.001, 35791]: a value of 0 or below becomes 0.001, 50000 becomes 35791, and 12
            // stays 12.
            DependencyPropertyRegistrator<BadgeBehavior>.New()
                .Register(x => x.HorizontalAlignment, out HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Right)
                .Register(x => x.VerticalAlignment, out VerticalAlignmentProperty, System.Windows.VerticalAlignment.Top)
                .Register(x => x.HorizontalContentAlignment, out HorizontalContentAlignmentProperty, System.Windows.HorizontalAlignment.Center)
                .Register(x => x.VerticalContentAlignment, out VerticalContentAlignmentProperty, System.Windows.VerticalAlignment.Center)
                .Register(x => x.HorizontalAnchor, out HorizontalAnchorProperty, System.Windows.HorizontalAlignment.Center)
                .Register(x => x.VerticalAnchor, out VerticalAnchorProperty, System.Windows.VerticalAlignment.Center)
                .Register(x => x.Background, out BackgroundProperty, (Brush)null)
                .Register(x => x.Opacity, out OpacityProperty, 1.0)
                .Register(x => x.BorderBrush, out BorderBrushProperty, (Brush)null)
                .Register(x => x.BorderThickness, out BorderThicknessProperty, (Thickness?)null)
                .Register(x => x.BadgeKind, out BadgeKindProperty, BadgeKind.New)
                .Register(x => x.Content, out ContentProperty, (object)null)
                .Register(x => x.ContentTemplate, out ContentTemplateProperty, (DataTemplate)null)
                .Register(x => x.ContentTemplateSelector, out ContentTemplateSelectorProperty, (DataTemplateSelector)null)
                .Register(x => x.Padding, out PaddingProperty, (Thickness?)null)
                .Register(x => x.AnimationDuration, out AnimationDurationProperty, 100)
                .Register(x => x.Visibility, out VisibilityProperty, Visibility.Visible)
                .Register(x => x.BadgeShape, out BadgeShapeProperty, (BadgeShape?)null)
                .Register(x => x.Template, out TemplateProperty, (ControlTemplate)null)
                .Register(x => x.CornerRadius, out CornerRadiusProperty, (CornerRadius?)null)
                .Register(x => x.FontFamily, out FontFamilyProperty, (FontFamily)null)
                .Register(x => x.FontWeight, out FontWeightProperty, FontWeights.Normal)
                .Register(x => x.FontStyle, out FontStyleProperty, FontStyles.Normal)
                .Register(x => x.FontStretch, out FontStretchProperty, FontStretches.Normal)
                .Register(x => x.FontSize, out FontSizeProperty, SystemFonts.MessageFontSize, (x, v) => Math.Min(Math.Max(v, 0.001), 35791))
                .Register(x => x.Foreground, out ForegroundProperty, (Brush)null)
                .Register(x => x.Width, out WidthProperty, double.NaN)
                .Register(x => x.Height, out HeightProperty, double.NaN)
                .Register(x => x.MinWidth, out MinWidthProperty, 0.0)
                .Register(x => x.MinHeight, out MinHeightProperty, 0.0)
                .Register(x => x.MaxWidth, out MaxWidthProperty, double.PositiveInfinity)
                .Register(x => x.MaxHeight, out MaxHeightProperty, double.PositiveInfinity)
                .Register(x => x.Margin, out MarginProperty, default(Thickness));
        }
        #region DependencyProperties
        /// <summary>
        /// Defaults to default(Thickness), zero on all four sides, so an unset margin passes no
        /// offset to the badge.
        /// </summary>
        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        /// <summary>
        /// Positive infinity by default, so the height passed to the badge is not capped unless a
        /// value is set.
        /// </summary>
        public double MaxHeight
        {
            get { return (double)GetValue(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value); }
        }
        public double MaxWidth
        {
            get { return (double)GetValue(MaxWidthProperty); }
            set { SetValue(MaxWidthProperty, value); }
        }
        public double MinHeight
        {
            get { return (double)GetValue(MinHeightProperty); }
            set { SetValue(MinHeightProperty, value); }
        }
        /// <summary>
        /// Defaults to 0.0, so no minimum width is imposed unless one is set.
        /// </summary>
        public double MinWidth
        {
            get { return (double)GetValue(MinWidthProperty); }
            set { SetValue(MinWidthProperty, value); }
        }
        /// <summary>
        /// Defaults to NaN, which WPF treats as automatic size; set a number to give the badge a
        /// fixed height.
        /// </summary>
        public double Height
        {
            get { return (double)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }
        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }
        /// <summary>
        /// Typed as object, so strings, numbers or other objects can be passed; ContentTemplate and
        /// ContentTemplateSelector are copied alongside it and are null unless set.
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        /// <summary>
        /// Defaults to BadgeKind.New; unlike BadgeShape, this property is not nullable, so the
        /// badge always receives a concrete kind.
        /// </summary>
        public BadgeKind BadgeKind
        {
            get { return (BadgeKind)GetValue(BadgeKindProperty); }
            set { SetValue(BadgeKindProperty, value); }
        }
        /// <summary>
        /// Nullable and null by default, so a badge configured without a shape receives null rather
        /// than a specific shape value.
        /// </summary>
        public BadgeShape? BadgeShape
        {
            get { return (BadgeShape?)GetValue(BadgeShapeProperty); }
            set { SetValue(BadgeShapeProperty, value); }
        }
        /// <summary>
        /// Stored as an int with a default of 100 and copied to Badge.AnimationDuration unchanged,
        /// so it uses whatever unit that property expects.
        /// </summary>
        public int AnimationDuration
        {
            get { return (int)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }
        /// <summary>
        /// Defaults to Visible; Collapsed or Hidden set before attach is copied to the badge like
        /// any other value.
        /// </summary>
        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }
        /// <summary>
        /// Defaults to Right; with VerticalAlignment defaulting to Top, an unconfigured pair gives
        /// the badge Right and Top.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }
            set { SetValue(HorizontalAlignmentProperty, value); }
        }
        /// <summary>
        /// Both anchors default to Center and are independent of the alignments; the two pairs are
        /// copied to separate Badge properties.
        /// </summary>
        public HorizontalAlignment HorizontalAnchor
        {
            get { return (HorizontalAlignment)GetValue(HorizontalAnchorProperty); }
            set { SetValue(HorizontalAnchorProperty, value); }
        }
        public VerticalAlignment VerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalAlignmentProperty); }
            set { SetValue(VerticalAlignmentProperty, value); }
        }
        public VerticalAlignment VerticalAnchor
        {
            get { return (VerticalAlignment)GetValue(VerticalAnchorProperty); }
            set { SetValue(VerticalAnchorProperty, value); }
        }
        /// <summary>
        /// The content alignments default to Center on both axes and are copied to the badge's
        /// matching properties.
        /// </summary>
        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }
        public VerticalAlignment VerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalContentAlignmentProperty); }
            set { SetValue(VerticalContentAlignmentProperty, value); }
        }
        /// <summary>
        /// Nullable with a null default, like BorderThickness and CornerRadius, so leaving it unset
        /// passes null to the badge instead of a zero Thickness.
        /// </summary>
        public Thickness? Padding
        {
            get { return (Thickness?)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        /// <summary>
        /// Defaults to 1.0, which is fully opaque; unlike FontSize, this value is not clamped.
        /// </summary>
        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }
        /// <summary>
        /// Defaults to null, as do Foreground and BorderBrush, so any unset brush reaches the badge
        /// as null.
        /// </summary>
        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }
        public Thickness? BorderThickness
        {
            get { return (Thickness?)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        public CornerRadius? CornerRadius
        {
            get { return (CornerRadius?)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }
        /// <summary>
        /// Starts at SystemFonts.MessageFontSize and is coerced on every set, so reading it back
        /// after setting 40000 returns 35791.
        /// </summary>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        /// <summary>
        /// Null by default, while FontWeight, FontStyle and FontStretch default to their Normal
        /// values, so only the family is left unspecified.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }
        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }
        /// <summary>
        /// A ControlTemplate for the badge, null unless set, and copied as it stands into
        /// Badge.Template.
        /// </summary>
        public ControlTemplate Template
        {
            get { return (ControlTemplate)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }
        public DataTemplateSelector ContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty); }
            set { SetValue(ContentTemplateSelectorProperty, value); }
        }

        #endregion
    }

    
}
