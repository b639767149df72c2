/*
 * Defines a WPF content control that pairs a label with hosted content and an optional help icon.
 * Layout values are derived rather than set directly: change callbacks keep LabelWidthResolved in
 * step with LabelWidth, LabelVisibility and IsVerticalAligned, and keep IsMultiModeCheckedResolved
 * in step with the two multi-edit flags. Settings can also come from visual ancestors. On attach
 * to a parent the control copies width, multi-edit, margin and padding values found through
 * LabelEditHelper, and coercion takes foreground, label margin and help-icon visibility from
 * ancestor LabelEditHelper properties. The static constructor loads the default help-icon template
 * before registering the property that uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;

namespace Raldero.Components.Containers {
    /// <summary>
    /// Its look comes from the default style keyed to this type, so the template decides how
    /// LabelDockPosition, LabelWidthResolved and the other values are laid out.
    /// </summary>
    public class LabelEdit : ContentControl {
        /// <summary>
        /// Set once in the static constructor from application resources and used as the default
        /// value of HelpIconTemplateProperty.
        /// </summary>
        private static DataTemplate DefaultHelpIcon;
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty LabelVisibilityProperty;
        public static readonly DependencyProperty LabelTextTrimmingProperty;
        public static readonly DependencyProperty LabelTextWrappingProperty;
        public static readonly DependencyProperty LabelWidthProperty;
        /// <summary>
        /// Width the label actually gets: 0 when the label is collapsed, NaN when the label is
        /// docked on top, otherwise LabelWidth.
        /// </summary>
        public static readonly DependencyProperty LabelWidthResolvedProperty;
        public static readonly DependencyProperty ContentWidthProperty;
        public static readonly DependencyProperty IsInMultiEditModeProperty;
        public static readonly DependencyProperty LabelFontSizeProperty;
        public static readonly DependencyProperty LabelForegroundProperty;
        public static readonly DependencyProperty LabelMarginProperty;
        public static readonly DependencyProperty HelpContentProperty;
        public static readonly DependencyProperty HelpContentTemplateProperty;
        public static readonly DependencyProperty HelpIconVisibilityProperty;
        public static readonly DependencyProperty HelpIconTemplateProperty;
        public static readonly DependencyProperty IsVerticalAlignedProperty;
        public static readonly DependencyProperty LabelDockPositionProperty;
        public static readonly DependencyProperty UseVerticalIndentProperty;
        public static readonly DependencyProperty IsMultiModeCheckedProperty;
        /// <summary>
        /// True when the content counts as checked for multi-edit, computed from IsInMultiEditMode
        /// and IsMultiModeChecked.
        /// </summary>
        public static readonly DependencyProperty IsMultiModeCheckedResolvedProperty;

        /// <summary>
        /// Registration order matters for HelpIconTemplateProperty only: its default is
        /// DefaultHelpIcon, so InitializeIconTemplates must have run first or the default would be
        /// null.
        /// </summary>
        static LabelEdit() {
            LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(LabelEdit), new PropertyMetadata(null, null, null));
            LabelTextTrimmingProperty = DependencyProperty.Register("LabelTextTrimming", typeof(TextTrimming), typeof(LabelEdit), new PropertyMetadata(TextTrimming.None));
            LabelTextWrappingProperty = DependencyProperty.Register("LabelTextWrapping", typeof(TextWrapping), typeof(LabelEdit), new PropertyMetadata(TextWrapping.Wrap));
            LabelVisibilityProperty = DependencyProperty.Register("LabelVisibility", typeof(Visibility), typeof(LabelEdit), new PropertyMetadata(Visibility.Visible, OnLabelVisibilityChanged));
            LabelWidthProperty = DependencyProperty.Register("LabelWidth", typeof(double), typeof(LabelEdit), new PropertyMetadata(150d, OnLabelWidthChanged));
            LabelWidthResolvedProperty = DependencyProperty.Register("LabelWidthResolved", typeof(double), typeof(LabelEdit), new PropertyMetadata(150d));
            ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(double), typeof(LabelEdit), new PropertyMetadata(double.NaN, OnContentWidthChanged));
            IsInMultiEditModeProperty = DependencyProperty.Register("IsInMultiEditMode", typeof(bool), typeof(LabelEdit), new PropertyMetadata(false, IsInMultiEditModeChanged));
            LabelFontSizeProperty = DependencyProperty.Register("LabelFontSize", typeof(double), typeof(LabelEdit), new PropertyMetadata(12d));
            LabelForegroundProperty = DependencyProperty.Register("LabelForeground", typeof(Brush), typeof(LabelEdit), new PropertyMetadata(null, null, CoerceLabelForeground));
            LabelMarginProperty = DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(LabelEdit), new PropertyMetadata(new Thickness(0d), null, CoerceLabelMargin));
            HelpContentProperty = DependencyProperty.Register("HelpContent", typeof(object), typeof(LabelEdit), new PropertyMetadata(null, OnHelpContentChanged));
            HelpContentTemplateProperty = DependencyProperty.Register("HelpContentTemplate", typeof(DataTemplate), typeof(LabelEdit), new PropertyMetadata(null, null));
            HelpIconVisibilityProperty = DependencyProperty.Register("HelpIconVisibility", typeof(Visibility), typeof(LabelEdit), new PropertyMetadata(Visibility.Collapsed, null, CoerceHelpIconVisibility));
            IsVerticalAlignedProperty = DependencyProperty.Register("IsVerticalAligned", typeof(bool), typeof(LabelEdit), new PropertyMetadata(false, OnIsVerticalAligned));
            LabelDockPositionProperty = DependencyProperty.Register("LabelDockPosition", typeof(Dock), typeof(LabelEdit), new PropertyMetadata(Dock.Left));
            UseVerticalIndentProperty = DependencyProperty.Register("UseVerticalIndent", typeof(bool), typeof(LabelEdit), new PropertyMetadata(true));
            // Two-way by default, so a plain binding in XAML writes the checked state back to the
            // source.
            IsMultiModeCheckedProperty = DependencyProperty.Register("IsMultiModeChecked", typeof(bool), typeof(LabelEdit), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsMultiModeCheckedChanged));
            IsMultiModeCheckedResolvedProperty = DependencyProperty.Register("IsMultiModeCheckedResolved", typeof(bool), typeof(LabelEdit), new PropertyMetadata(true));
            // Needs Application.Current to exist when the type is first used; otherwise the type
            // initializer fails and the class cannot be used at all.
            InitializeIconTemplates();
            HelpIconTemplateProperty = DependencyProperty.Register("HelpIconTemplate", typeof(DataTemplate), typeof(LabelEdit), new PropertyMetadata(DefaultHelpIcon));
            // Points the default style lookup at this type so a theme style for LabelEdit is
            // applied instead of the ContentControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelEdit), new FrameworkPropertyMetadata(typeof(LabelEdit)));
        }

        public LabelEdit() {
        }

        /// <summary>
        /// Pulls layout settings from the new ancestor chain each time the control is re-parented.
        /// For each setting, the first ancestor holding a value wins and is written as a local
        /// value. Settings with no ancestor value keep their current value.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent) {
            var parents = LayoutTreeHelper.GetVisualParents(this, null).ToArray();
            // GetLabelWidth signals 'not set' with NaN rather than null, so ancestors are filtered
            // on NaN; the others use nullable values and HasValue.
            var labelWidth = parents.FirstOrDefault(x => !double.IsNaN(LabelEditHelper.GetLabelWidth(x)));
            if(labelWidth != null)
                LabelWidth = LabelEditHelper.GetLabelWidth(labelWidth);
            var isInMultiEditMode = parents.FirstOrDefault(x => LabelEditHelper.GetIsInMultiEditMode(x).HasValue);
            if(isInMultiEditMode != null)
                IsInMultiEditMode = LabelEditHelper.GetIsInMultiEditMode(isInMultiEditMode).Value;
            var margin = parents.FirstOrDefault(x => LabelEditHelper.GetMargin(x).HasValue);
            if(margin != null)
                Margin = LabelEditHelper.GetMargin(margin).Value;
            var padding = parents.FirstOrDefault(x => LabelEditHelper.GetPadding(x).HasValue);
            if(padding != null)
                Padding = LabelEditHelper.GetPadding(padding).Value;
            base.OnVisualParentChanged(oldParent);
        }

        /// <summary>
        /// Merges the packed icon-template dictionary into application resources and then looks up
        /// the help-icon template by key. FindResource throws if the key is not found, which fails
        /// the static constructor.
        /// </summary>
        static void InitializeIconTemplates() {
            var uri = new Uri("/Priletra.life.Components;component/Themes/DefaultIconTemplates.xaml", UriKind.RelativeOrAbsolute);
            // Each call adds another merged dictionary, but the static constructor runs only once
            // per AppDomain.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = uri });
            DefaultHelpIcon = (DataTemplate)Application.Current.FindResource("DefaultHelpIconTemplate");
        }

        public string LabelText {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public Visibility LabelVisibility {
            get { return (Visibility)GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty, value); }
        }
        /// <summary>
        /// Collapsing the label sets the resolved width to 0 so the label column takes no room. Any
        /// other visibility restores LabelWidth, e.g. 150 when the default is in place.
        /// </summary>
        static void OnLabelVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var labelEdit = (LabelEdit)d;
            if((Visibility)e.NewValue == Visibility.Collapsed)
                labelEdit.LabelWidthResolved = 0d;
            else
                labelEdit.LabelWidthResolved = labelEdit.LabelWidth;
        }
        public TextTrimming LabelTextTrimming {
            get { return (TextTrimming)GetValue(LabelTextTrimmingProperty); }
            set { SetValue(LabelTextTrimmingProperty, value); }
        }
        public TextWrapping LabelTextWrapping {
            get { return (TextWrapping)GetValue(LabelTextWrappingProperty); }
            set { SetValue(LabelTextWrappingProperty, value); }
        }
        public double LabelWidth {
            get { return (double)GetValue(LabelWidthProperty); }
            set { SetValue(LabelWidthProperty, value); }
        }
        /// <summary>
        /// Collapsed wins over vertical alignment. Example: LabelWidth set to 200 with the label
        /// visible and IsVerticalAligned false gives 200; with IsVerticalAligned true it gives NaN;
        /// with the label collapsed it gives 0.
        /// </summary>
        static void OnLabelWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var labelEdit = (LabelEdit)d;
            if(labelEdit.LabelVisibility == Visibility.Collapsed)
                labelEdit.LabelWidthResolved = 0d;
            else
                if(labelEdit.IsVerticalAligned)
                    labelEdit.LabelWidthResolved = double.NaN;
                else
                    labelEdit.LabelWidthResolved = (double)e.NewValue;
        }
        public double ContentWidth {
            get { return (double)GetValue(ContentWidthProperty); }
            set { SetValue(ContentWidthProperty, value); }
        }
        /// <summary>
        /// NaN (the default) means no fixed content width, so content stretches; any number, e.g.
        /// 300, switches content alignment to Left so the content keeps that width instead of
        /// filling the row.
        /// </summary>
        static void OnContentWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            d.SetValue(Control.HorizontalContentAlignmentProperty, e.NewValue is double && double.IsNaN((double)e.NewValue) ? HorizontalAlignment.Stretch : HorizontalAlignment.Left);
        }
        public bool IsInMultiEditMode {
            get { return (bool)GetValue(IsInMultiEditModeProperty); }
            set { SetValue(IsInMultiEditModeProperty, value); }
        }
        /// <summary>
        /// Both multi-edit flags feed the same resolved value, so each flag's change callback
        /// recomputes it.
        /// </summary>
        static void IsInMultiEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((LabelEdit)d).ResolveIsMultiModeChecked();
        }
        public double LabelFontSize {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
        public Brush LabelForeground {
            get { return (Brush)GetValue(LabelForegroundProperty); }
            set { SetValue(LabelForegroundProperty, value); }
        }
        /// <summary>
        /// If an ancestor supplies a brush, it replaces the value being set. If not, the value
        /// being set stays.
        /// </summary>
        static object CoerceLabelForeground(DependencyObject d, object basevalue) {
            return FindParentProperty<Brush>(d, LabelEditHelper.LabelForegroundProperty).FirstOrDefault() ?? basevalue;
        }
        public Thickness LabelMargin {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }
        /// <summary>
        /// Thickness is a struct, so it is read as Thickness? to let a null ancestor value fall
        /// back to basevalue.
        /// </summary>
        static object CoerceLabelMargin(DependencyObject d, object basevalue) {
            return FindParentProperty<Thickness?>(d, LabelEditHelper.LabelMarginProperty).FirstOrDefault() ?? basevalue;
        }
        public object HelpContent {
            get { return GetValue(HelpContentProperty); }
            set { SetValue(HelpContentProperty, value); }
        }
        /// <summary>
        /// Shows the help icon exactly when there is help content; a null HelpContent hides it. The
        /// assignment still passes through CoerceHelpIconVisibility, so an ancestor value can
        /// override this result.
        /// </summary>
        static void OnHelpContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if(e.NewValue == null)
                ((LabelEdit)d).HelpIconVisibility = Visibility.Collapsed;
            else
                ((LabelEdit)d).HelpIconVisibility = Visibility.Visible;
        }
        public DataTemplate HelpContentTemplate {
            get { return (DataTemplate)GetValue(HelpContentTemplateProperty); }
            set { SetValue(HelpContentTemplateProperty, value); }
        }
        public Visibility HelpIconVisibility {
            get { return (Visibility)GetValue(HelpIconVisibilityProperty); }
            set { SetValue(HelpIconVisibilityProperty, value); }
        }
        /// <summary>
        /// Same ancestor lookup as the other coercions, read as a nullable Visibility so null falls
        /// through to basevalue.
        /// </summary>
        static object CoerceHelpIconVisibility(DependencyObject d, object basevalue) {
            return FindParentProperty<Visibility?>(d, LabelEditHelper.HelpIconVisibilityProperty).FirstOrDefault() ?? basevalue;
        }
        /// <summary>
        /// Reads dp from each visual ancestor in the order VisualParents yields them, skipping
        /// UnsetValue. Callers take FirstOrDefault, so only the first remaining value counts: if it
        /// is null, they keep basevalue without looking further up. Cast throws if an ancestor
        /// holds a value of another type.
        /// </summary>
        static IEnumerable<T> FindParentProperty<T>(DependencyObject d, DependencyProperty dp) {
            return d.VisualParents(false).Select(p => p.GetValue(dp)).Where(v => v != DependencyProperty.UnsetValue).Cast<T>();
        }
        public DataTemplate HelpIconTemplate {
            get { return (DataTemplate)GetValue(HelpIconTemplateProperty); }
            set { SetValue(HelpIconTemplateProperty, value); }
        }
        public bool IsVerticalAligned {
            get { return (bool)GetValue(IsVerticalAlignedProperty); }
            set { SetValue(IsVerticalAlignedProperty, value); }
        }
        /// <summary>
        /// Vertical alignment puts the label above the content and lets its width size itself
        /// (NaN). Switching back docks the label left and restores LabelWidth. Unlike
        /// OnLabelWidthChanged, this callback does not check LabelVisibility.
        /// </summary>
        static void OnIsVerticalAligned(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var labelEdit = (LabelEdit)d;

            if((bool)e.NewValue) {
                labelEdit.LabelDockPosition = Dock.Top;
                labelEdit.LabelWidthResolved = double.NaN;
            }
            else {
                labelEdit.LabelDockPosition = Dock.Left;
                labelEdit.LabelWidthResolved = labelEdit.LabelWidth;
            }
        }
        public Dock LabelDockPosition {
            get { return (Dock)GetValue(LabelDockPositionProperty); }
            set { SetValue(LabelDockPositionProperty, value); }
        }
        public double LabelWidthResolved {
            get { return (double)GetValue(LabelWidthResolvedProperty); }
            set { SetValue(LabelWidthResolvedProperty, value); }
        }
        public bool UseVerticalIndent {
            get { return (bool)GetValue(UseVerticalIndentProperty); }
            set { SetValue(UseVerticalIndentProperty, value); }
        }
        /// <summary>
        /// Computed on each read from three dependency properties, with no change notification of
        /// its own. Example: a vertically aligned label with a visible help icon and
        /// UseVerticalIndent true gets a left inset of 17. Any other combination gets zero.
        /// </summary>
        public Thickness MarginResolved {
            get {
                if(IsVerticalAligned && HelpIconVisibility == Visibility.Visible && UseVerticalIndent)
                    return new Thickness(17, 0, 0, 0);
                return new Thickness(0);
            }
        }
        public bool IsMultiModeChecked {
            get { return (bool)GetValue(IsMultiModeCheckedProperty); }
            set { SetValue(IsMultiModeCheckedProperty, value); }
        }
        static void IsMultiModeCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((LabelEdit)d).ResolveIsMultiModeChecked();
        }
        public bool IsMultiModeCheckedResolved {
            get { return (bool)GetValue(IsMultiModeCheckedResolvedProperty); }
            set { SetValue(IsMultiModeCheckedResolvedProperty, value); }
        }
        /// <summary>
        /// Outside multi-edit mode the result is always true. In multi-edit mode it follows
        /// IsMultiModeChecked. Example: IsInMultiEditMode true and IsMultiModeChecked false gives
        /// false; IsInMultiEditMode false gives true whatever the checked state.
        /// </summary>
        void ResolveIsMultiModeChecked() {
            IsMultiModeCheckedResolved = !IsInMultiEditMode || (IsInMultiEditMode && IsMultiModeChecked);
        }
    }
}
