/*
 * Lets a text block show the end of a long text by clipping it on the left instead of trimming it
 * on the right. Setting LeftTrimming on a TextBlock, or on an element that holds one, turns
 * trimming off and hooks size changes of the text block and its parent. Each change re-measures
 * the text, aligns it right when it overflows and left otherwise, and records the outcome in the
 * read-only ActualLeftTrimming of the element that carries LeftTrimming.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;

namespace Priletra.clip.Common.XamlHelpers
{
    public class TextBlockHelper
    {
        /// <summary>
        /// Registered read-only, so only code holding this key, as ComputeAutoTooltip does, can set
        /// the value.
        /// </summary>
        private static readonly DependencyPropertyKey ActualLeftTrimmingKeyProperty =
            DependencyProperty.RegisterAttachedReadOnly(
                "ActualLeftTrimming", typeof(bool), typeof(TextBlockHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty ActualLeftTrimmingProperty = ActualLeftTrimmingKeyProperty.DependencyProperty;

        public static bool GetActualLeftTrimming(DependencyObject obj)
        {
            return obj?.GetValue(ActualLeftTrimmingProperty) is bool value && value;
        }


        #region LeftTrimming

        public static bool GetLeftTrimming(DependencyObject obj)
        {
            return (bool?)obj?.GetValue(LeftTrimmingProperty) == true;
        }

        public static void SetLeftTrimming(DependencyObject obj, bool value)
        {
            obj?.SetValue(LeftTrimmingProperty, value);
        }

        public static readonly DependencyProperty LeftTrimmingProperty =
            DependencyProperty.RegisterAttached(
                "LeftTrimming",
                typeof(bool),
                typeof(TextBlockHelper),
                new PropertyMetadata((false), LeftTrimmingPropertyChanged));

        private static void LeftTrimmingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            if (d is not TextBlock)
            {
                if (d is not FrameworkElement fe)
                    return;
                // For an element that is not loaded yet, enabling is deferred to Loaded and
                // replayed there, while disabling does nothing.
                if (!fe.IsLoaded)
                {
                    if (e.NewValue.Equals(true))
                    {
                        fe.Loaded += FrameElement_Loaded;
                    }
                    return;
                }
                else
                {
                    d = LayoutHelper.FindElementByType(fe, typeof(TextBlock), null) as TextBlock;
                }
            }


            if (d is TextBlock textBlock)
            {
                // The parent's width is the space the text is compared against, so its size
                // changes matter as much as the text's own.
                if (VisualTreeHelper.GetParent(textBlock) is not FrameworkElement grid)
                    return;

                if (e.NewValue.Equals(true))
                {
                    textBlock.TextTrimming = TextTrimming.None;
                    ComputeAutoTooltip(textBlock);
                    grid.SizeChanged += TextBlock_SizeChanged;
                    textBlock.SizeChanged += TextBlock_SizeChanged;
                }
                else
                {
                    grid.SizeChanged -= TextBlock_SizeChanged;
                    textBlock.SizeChanged -= TextBlock_SizeChanged;
                }
            }

        }

        private static void FrameElement_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement fe)
            {
                fe.Loaded -= FrameElement_Loaded;
                // The current LeftTrimming value is replayed as a change from false, so a value
                // that was turned off before loading hooks nothing.
                LeftTrimmingPropertyChanged(fe,
                    new DependencyPropertyChangedEventArgs(LeftTrimmingProperty, false, GetLeftTrimming(fe)));
            }
        }

        private static void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is not FrameworkElement fe) return;

            // The sender may be the text block or its parent, so the text block is searched for
            // starting from the sender.
            var textBlock = LayoutHelper.FindElementByType(fe, typeof(TextBlock), null) as TextBlock;

            ComputeAutoTooltip(textBlock);


        }

        private static void ComputeAutoTooltip(TextBlock textBlock)
        {
            if (VisualTreeHelper.GetParent(textBlock) is not FrameworkElement parent)
                return;

            var fe = FindAttachedElement(textBlock);

            // Measuring with unlimited space gives the text's full natural width. Example: a text
            // 150 wide in a parent 100 wide is aligned right, which hides its first 50 units, and
            // ActualLeftTrimming becomes true; a text 80 wide aligns left and the flag is false.
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var width = textBlock.DesiredSize.Width;
            if (parent is not null && parent.ActualWidth < width)
            {
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                if (fe is not null)
                {
                    fe.SetValue(ActualLeftTrimmingKeyProperty, true);
                }
            }
            else
            {
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                fe?.SetValue(ActualLeftTrimmingKeyProperty, false);
            }
        }

        private static FrameworkElement? FindAttachedElement(FrameworkElement ele)
        {
            // Walks up the visual tree from the text block to the nearest element whose
            // LeftTrimming is true, or returns null if there is none.
            if (GetLeftTrimming(ele))
            {
                return ele;
            }

            if (VisualTreeHelper.GetParent(ele) is FrameworkElement parent)
            {
                return FindAttachedElement(parent);
            }

            return null;

        }

        #endregion
    }
}
