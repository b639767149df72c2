/*
 * Templated control that registers its dependency properties once, in the static constructor. It
 * looks up two named parts when its template is applied. It measures content at unbounded width
 * before fitting it to the offered space. Property changes go to private update methods, and
 * UserStyle is either copied into Style or cleared. ILogicalChildrenContainer exposes its
 * logical-tree methods.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.HitTest;

namespace Raldero.Components.VacancyControl.Controls {
    /// <summary>
    /// Declares the two template parts that OnApplyTemplate looks up. A template without either
    /// part leaves the matching field null.
    /// </summary>
    [System.Windows.TemplatePart(Name = PARTContent, Type = typeof(FrameworkElement))]
    [System.Windows.TemplatePart(Name = PARTGeometryPresenter, Type = typeof(FrameworkElement))]
    public class VacancyRowControl : Control<VacancyRowControl>, ILogicalChildrenContainer {
        const string PARTGeometryPresenter = "PART_GeometryPresenter";
        const string PARTContent = "PART_Content";

        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty FadeSelectionProperty;
        /// <summary>
        /// The key is the only way to write FadeSelection, and the property's internal setter uses
        /// it.
        /// </summary>
        public static readonly DependencyPropertyKey FadeSelectionPropertyKey;
        public static readonly DependencyProperty SelectedBorderThicknessProperty;
        public static readonly DependencyProperty SelectedBorderBrushProperty;
        public static readonly DependencyProperty UserStyleProperty;

        /// <summary>
        /// The chain registers each property with a default value and a change callback that
        /// receives the control. It then overrides inherited metadata: ClipToBounds defaults to
        /// true, BorderThickness and Background gain callbacks, and the grid hit-test acceptor is
        /// set.
        /// </summary>
        static VacancyRowControl() {
            DependencyPropertyRegistrator<VacancyRowControl>.New()
                .Register(nameof(IsSelected), out IsSelectedProperty,
                    false, x => {
                        x.UpdateSelectionAdorner();
                    }).RegisterReadOnly(nameof(FadeSelection), out FadeSelectionPropertyKey, out FadeSelectionProperty, false)
                .Register(nameof(SelectedBorderThickness), out SelectedBorderThicknessProperty,
                    new Thickness(), x => {
                        x.UpdateSelectionBorder();
                    })
                .Register(nameof(SelectedBorderBrush), out SelectedBorderBrushProperty,
                    (Brush)null, x => {
                        x.UpdateSelectionBorder();
                    })
                .Register(nameof(UserStyle), out UserStyleProperty,
                    (Style)null, x => {
                        x.UpdateStyle();
                    })
                .OverrideMetadata(UIElement.ClipToBoundsProperty, true)
                .OverrideMetadata(BorderThicknessProperty, x => {
                    x.UpdateSelectionBorder();
                })
                .OverrideMetadata(BackgroundProperty, x => {
                    x.InvalidateBackgroundControl();
                })
                .OverrideMetadata(GridViewHitInfoBase.HitTestAcceptorProperty, new RowTableViewHitTestAcceptor());
        }
        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        public bool FadeSelection {
            get { return (bool)GetValue(FadeSelectionProperty); }
            internal set { SetValue(FadeSelectionPropertyKey, value); }
        }
        public Thickness SelectedBorderThickness {
            get { return (Thickness)GetValue(SelectedBorderThicknessProperty); }
            set { SetValue(SelectedBorderThicknessProperty, value); }
        }
        public Brush SelectedBorderBrush {
            get { return (Brush)GetValue(SelectedBorderBrushProperty); }
            set { SetValue(SelectedBorderBrushProperty, value); }
        }
        public Style UserStyle {
            get { return (Style)GetValue(UserStyleProperty); }
            set { SetValue(UserStyleProperty, value); }
        }

        FrameworkElement content;
        FrameworkElement geometryPresenter;

        public VacancyRowControl() {
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The as casts give null instead of throwing when a part is missing or is not a
            // FrameworkElement. InvalidateContent tolerates a null content.
            content = GetTemplateChild(PARTContent) as FrameworkElement;
            geometryPresenter = GetTemplateChild(PARTGeometryPresenter) as FrameworkElement;
        }

        protected override Size MeasureOverride(Size constraint) {
            // Measuring at infinite width lets the content report its natural width. That width is
            // capped to the offered width, and both sides are rounded up. With 120 by 30 offered
            // and content wanting 150.4 by 20.2, the result is 120 by 21.
            var size = base.MeasureOverride(new Size(double.PositiveInfinity, constraint.Height));
            return new Size(Math.Ceiling(Math.Min(size.Width, constraint.Width)), Math.Ceiling(size.Height));
        }
        internal void InvalidateContent() {
            // Requests a re-measure of the content part only. Nothing happens before a template
            // with that part is applied.
            content?.InvalidateMeasure();
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent) {
            base.OnVisualParentChanged(oldParent);
            // Being attached to or detached from a visual parent re-runs the selection adorner
            // update.
            UpdateSelectionAdorner();
        }
        protected override void OnMouseEnter(MouseEventArgs e) {
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e) {
            base.OnMouseLeave(e);
        }

        void UpdateSelectionAdorner() {
        }
        void UpdateSelectionBorder() {
        }
        void InvalidateBackgroundControl() {
        }
        void UpdateStyle() {
            // Clearing removes the locally set Style, so the control falls back to its other style
            // sources instead of applying a null style.
            if (UserStyle == null) {
                ClearValue(StyleProperty);
                return;
            }
            Style = UserStyle;
        }

        void ILogicalChildrenContainer.AddLogicalChild(object child) {
            AddLogicalChild(child);
        }
        void ILogicalChildrenContainer.RemoveLogicalChild(object child) {
            RemoveLogicalChild(child);
        }
    }
}
