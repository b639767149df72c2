/*
 * Pushes settings placed on a container down to the LabelEdit controls inside it, through
 * inheritable attached properties. Each property's change callback finds the target LabelEdits and
 * copies the new value onto the matching LabelEdit or framework property. All callbacks except
 * IsInMultiEditMode write through the guarded SetValue helper, which leaves data-bound values
 * alone. LabelWidth, HelpIconVisibility, LabelMargin and LabelForeground reach every LabelEdit in
 * the visual subtree. IsInMultiEditMode, Margin and Padding reach only the direct children of a
 * Panel, or of a Panel held as a ContentControl's Content. A null new value is written as
 * UnsetValue, which clears the child's local value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Components.Containers
{
    public class LabelEditHelper : DependencyObject
    {
        /// <summary>
        /// Defaults to NaN. Because it inherits, descendants whose inherited value changes also
        /// raise the callback, and each one walks its own subtree again.
        /// </summary>
        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.RegisterAttached(
                "LabelWidth", typeof(double), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    double.NaN,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(LabelWidthChanged)));

        /// <summary>
        /// Nullable, so an untouched container reads as null; the callback turns null into false
        /// before writing to the children.
        /// </summary>
        public static readonly DependencyProperty IsInMultiEditModeProperty =
            DependencyProperty.RegisterAttached(
                "IsInMultiEditMode", typeof(bool?), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(IsInMultiEditModeChanged)));

        /// <summary>
        /// Null by default; when set, the callback writes it to the FrameworkElement Margin of the
        /// container's direct LabelEdit children, not to the container itself.
        /// </summary>
        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.RegisterAttached(
                "Margin", typeof(Thickness?), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(MarginChanged)));

        /// <summary>
        /// Null by default; when set, the callback writes it to Control.Padding of the container's
        /// direct LabelEdit children.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.RegisterAttached(
                "Padding", typeof(Thickness?), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(PaddingChanged)));

        /// <summary>
        /// Defaults to Visible and is not flagged to affect measure or render; its only effect is
        /// the copy into LabelEdit.HelpIconVisibility.
        /// </summary>
        public static readonly DependencyProperty HelpIconVisibilityProperty =
            DependencyProperty.RegisterAttached(
                "HelpIconVisibility", typeof(Visibility), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    Visibility.Visible,
                    FrameworkPropertyMetadataOptions.None | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(HelpIconVisibilityChanged)));

        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.RegisterAttached(
                "LabelMargin", typeof(Thickness?), typeof(LabelEditHelper),
                new FrameworkPropertyMetadata(
                    null, FrameworkPropertyMetadataOptions.None | FrameworkPropertyMetadataOptions.Inherits,
                    new PropertyChangedCallback(LabelMarginChanged)));

        public static readonly DependencyProperty LabelForegroundProperty =
            DependencyProperty.RegisterAttached(
            "LabelForeground", typeof(Brush), typeof(LabelEditHelper),
            new FrameworkPropertyMetadata(
                null, FrameworkPropertyMetadataOptions.None | FrameworkPropertyMetadataOptions.Inherits,
                new PropertyChangedCallback(LabelForegroundChanged)));

        #region LabelWidth

        /// <summary>
        /// Example: setting 120 on a StackPanel that holds a Grid with two LabelEdits gives both of
        /// them 120, unless a LabelEdit's own LabelWidth is data-bound. LabelEdits not yet in the
        /// visual tree when the value changes are not reached.
        /// </summary>
        private static void LabelWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            // ToArray finishes the tree walk before any value is written. The null filter drops
            // the single null the walker yields when d is not a Visual or Visual3D.
            LabelEdit[] children = FindVisualChilds<LabelEdit>(d).ToArray();
            foreach (var child in children.Where(x => x != null))
            {
                SetValue(child, LabelEdit.LabelWidthProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
            }
        }

        /// <summary>
        /// Goes through the guarded helper, so a container whose LabelWidth is data-bound keeps its
        /// binding.
        /// </summary>
        public static void SetLabelWidth(DependencyObject element, double value)
        {
            SetValue(element, LabelWidthProperty, value);
        }

        /// <summary>
        /// Writes prop only when the item's prop has no binding. It also writes when that
        /// value comes from the parent template without an expression. Otherwise the item keeps its
        /// bound value and the call does nothing.
        /// </summary>
        private static void SetValue(DependencyObject item, DependencyProperty prop, object newValue)
        {
            var setByFramework = BindingOperations.IsDataBound(item, prop);
            var valueSource = DependencyPropertyHelper.GetValueSource(item, prop);
            var valueSetByNonStandardPath = valueSource.BaseValueSource == BaseValueSource.ParentTemplate
                                            && !valueSource.IsExpression;
            if (!setByFramework || valueSetByNonStandardPath)
                item.SetValue(prop, newValue);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static double GetLabelWidth(DependencyObject element)
        {
            // The cast holds on unset elements because the default is NaN, not null.
            return (double)element.GetValue(LabelWidthProperty);
        }
        #endregion

        #region IsInMultiEditMode

        /// <summary>
        /// Only the direct children of the target Panel are checked, so a LabelEdit nested in a
        /// Border or inner panel keeps its value. The value is assigned directly, without the
        /// guarded helper, so it is written whether or not the child's property is bound.
        /// </summary>
        private static void IsInMultiEditModeChanged
            (DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] labelEdits = null;
            // A ContentControl whose Content is a Panel is handled first. Any other ContentControl
            // fails the Panel check below too, leaving labelEdits null, and nothing is written.
            Panel panel = (d as ContentControl)?.Content as Panel;

            if (panel != null)
            {
                labelEdits = panel.Children.OfType<LabelEdit>().ToArray();
            }
            else if (d is Panel panel1)
            {
                labelEdits = panel1.Children.OfType<LabelEdit>().ToArray();
            }
            if (labelEdits != null && labelEdits.Any())
            {
                foreach (LabelEdit child in labelEdits)
                {
                    // A cleared or null value becomes false.
                    child.IsInMultiEditMode = ((bool?)baseValue.NewValue).GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Takes a non-nullable bool, so null comes only from the default or from clearing the
        /// property.
        /// </summary>
        public static void SetIsInMultiEditMode
            (DependencyObject element, bool value)
        {
            SetValue(element, IsInMultiEditModeProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static bool? GetIsInMultiEditMode(DependencyObject element)
        {
            return (bool?)element.GetValue(IsInMultiEditModeProperty);
        }
        #endregion

        #region Margin

        /// <summary>
        /// Example: on a ContentControl whose Content is a StackPanel of three children, two of
        /// them LabelEdits, those two get the margin and the third child is untouched.
        /// </summary>
        private static void MarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] labelEdits = null;
            Panel panel = (d as ContentControl)?.Content as Panel;

            if (panel != null)
            {
                labelEdits = panel.Children.OfType<LabelEdit>().ToArray();
            }
            else if (d is Panel panel1)
            {
                labelEdits = panel1.Children.OfType<LabelEdit>().ToArray();
            }
            if (labelEdits != null && labelEdits.Any())
            {
                foreach (LabelEdit labelEdit in labelEdits)
                {
                    // Targets the LabelEdit's own FrameworkElement.Margin. Clearing the attached
                    // value therefore clears any unbound local margin on the child, including one
                    // set in markup.
                    SetValue(labelEdit, FrameworkElement.MarginProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
                }
            }
        }

        /// <summary>
        /// Writes directly, skipping the binding check that SetLabelWidth and the other guarded
        /// setters apply.
        /// </summary>
        public static void SetMargin(DependencyObject element, Thickness value)
        {
            element.SetValue(MarginProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static Thickness? GetMargin(DependencyObject element)
        {
            return (Thickness?)element.GetValue(MarginProperty);
        }
        #endregion

        #region Padding

        /// <summary>
        /// Uses the same direct-children lookup as MarginChanged, writing to Control.Padding of
        /// each LabelEdit found.
        /// </summary>
        private static void PaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] labelEdits = null;
            if ((d as ContentControl)?.Content is Panel panel)
            {
                labelEdits = panel?.Children.OfType<LabelEdit>().ToArray();
            }
            else if (d is Panel panel1)
            {
                labelEdits = panel1.Children.OfType<LabelEdit>().ToArray();
            }
            if (labelEdits != null && labelEdits.Any())
            {
                foreach (LabelEdit labelEdit in labelEdits)
                {
                    SetValue(labelEdit, Control.PaddingProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
                }
            }
        }

        /// <summary>
        /// Like SetMargin, this skips the binding check.
        /// </summary>
        public static void SetPadding(DependencyObject element, Thickness value)
        {
            element.SetValue(PaddingProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static Thickness? GetPadding(DependencyObject element)
        {
            // Null means the container never set a padding; in that case the children keep their
            // own values.
            return (Thickness?)element.GetValue(PaddingProperty);
        }
        #endregion

        #region HelpIconVisibility

        /// <summary>
        /// Walks the whole visual subtree, as LabelWidthChanged does. Visibility is a value type,
        /// so the UnsetValue branch never applies here.
        /// </summary>
        private static void HelpIconVisibilityChanged
            (DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] children = FindVisualChilds<LabelEdit>(d).ToArray();
            foreach (var child in children.Where(x => x != null))
            {
                SetValue(child, LabelEdit.HelpIconVisibilityProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
            }
        }

        public static void SetHelpIconVisibility(DependencyObject element, Visibility value)
        {
            SetValue(element, HelpIconVisibilityProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static Visibility GetHelpIconVisibility(DependencyObject element)
        {
            return (Visibility)element.GetValue(HelpIconVisibilityProperty);
        }
        #endregion

        #region LabelMargin

        /// <summary>
        /// Because this is a nullable Thickness, clearing it on the container passes UnsetValue and
        /// clears each unbound child's LabelMargin.
        /// </summary>
        private static void LabelMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] children = FindVisualChilds<LabelEdit>(d).ToArray();
            foreach (var child in children.Where(x => x != null))
            {
                SetValue(child, LabelEdit.LabelMarginProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
            }
        }

        public static void SetLabelMargin(DependencyObject element, Thickness value)
        {
            SetValue(element, LabelMarginProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static Thickness GetLabelMargin(DependencyObject element)
        {
            // An unset LabelMargin reads as a zero Thickness here, even though the stored default
            // is null.
            return ((Thickness?)element.GetValue(LabelMarginProperty)).GetValueOrDefault();
        }
        #endregion

        #region LabelForeground

        /// <summary>
        /// A null brush is sent as UnsetValue, so each unbound child falls back to its style or
        /// default foreground.
        /// </summary>
        private static void LabelForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
            LabelEdit[] children = FindVisualChilds<LabelEdit>(d).ToArray();
            foreach (var child in children.Where(x => x != null))
            {
                SetValue(child, LabelEdit.LabelForegroundProperty, baseValue.NewValue ?? DependencyProperty.UnsetValue);
            }
        }

        public static void SetLabelForeground(DependencyObject element, Brush value)
        {
            SetValue(element, LabelForegroundProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Panel))]
        [AttachedPropertyBrowsableForType(typeof(ContentControl))]
        public static Brush GetLabelForeground(DependencyObject element)
        {
            return (Brush)element.GetValue(LabelForegroundProperty);
        }
        #endregion

        /// <summary>
        /// Searches depth-first and lazily. Each matching child is yielded before its own subtree
        /// is searched, and non-matching children are searched as well, so a LabelEdit nested
        /// inside another LabelEdit is found too.
        /// </summary>
        static IEnumerable<T> FindVisualChilds<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj is System.Windows.Media.Visual || depObj is System.Windows.Media.Media3D.Visual3D)
            {
                // GetChildrenCount is read again on every pass of the loop.
                for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child is T t)
                        yield return t;

                    foreach (var childOfChild in FindVisualChilds<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
            else
            {
                // Non-visual input, such as a ContentElement, yields one null instead of an empty
                // sequence. Only the top-level call can reach this branch, because visual-tree
                // children are Visuals or Visual3Ds, and the callers filter the null out.
                yield return null;
            }
        }
    }
}
